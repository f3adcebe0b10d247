/*
 * Shows the cached countries as a two-column drop-down tree and maps the chosen node back to a
 * country. FillCombo builds one node for each country and stores the cache object in the node's
 * Tag. IdCountry, CountryCode and SelectItem all read that Tag back, so FillCombo must run before
 * a country can be selected; until then any setter finds nothing and clears the choice.
 */
using System;
using System.ComponentModel;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Drop-down of the countries from the countries cache (code and name). IdCountry is the chosen
    /// country's id, SqlStmt.NullInt (-1) when none is chosen.
    /// </summary>
    public class CountryCombo : ComboTree
    {
        public CountryCombo()
        {
            // Two columns: the code with absolute width 40 and the name with 150. Each node's own
            // text fills the first column and its added cell fills the second.
            ColumnHeader code = new ColumnHeader("Code");
            code.Width.Absolute = 40;
            Columns.Add(code);
            ColumnHeader name = new ColumnHeader("Name");
            name.Width.Absolute = 150;
            Columns.Add(name);
        }

        public CountryCombo(IContainer container)
            : this()
        {
            // Registering with the container lets it dispose the combo together with the form's
            // other components.
            if (container != null)
                container.Add(this);
        }

        public int DropDownWidth { get; set; }

        /// <summary>Loads every country of the cache.</summary>
        public void FillCombo()
        {
            // Clearing first means a call with no countries cache leaves the combo empty rather
            // than showing the countries loaded before.
            Nodes.Clear();
            CountriesCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Countries) as CountriesCache;
            if (cache == null)
                return;
            foreach (CountryCacheObj c in cache.Items)
            {
                Node n = new Node(c.Code);
                n.Cells.Add(new Cell(c.Name));
                n.Tag = c;
                Nodes.Add(n);
            }
        }

        public int IdCountry
        {
            get
            {
                CountryCacheObj c = SelectedNode == null ? null : SelectedNode.Tag as CountryCacheObj;
                // The country's id is its Index. A node whose Tag is not a CountryCacheObj counts
                // as no choice.
                return c == null ? SqlStmt.NullInt : c.Index;
            }
            set { SelectItem(value); }
        }

        /// <summary>The chosen country's code; setting a code selects that country.</summary>
        public string CountryCode
        {
            get
            {
                CountryCacheObj c = SelectedNode == null ? null : SelectedNode.Tag as CountryCacheObj;
                return c == null ? "" : c.Code;
            }
            set
            {
                // Only top-level nodes are searched, and they are the only nodes FillCombo
                // creates. The match ignores case, so "ab" selects the node with code "AB"; an
                // unknown code or null clears the choice.
                foreach (Node n in Nodes)
                {
                    CountryCacheObj c = n.Tag as CountryCacheObj;
                    if (c != null && String.Equals(c.Code, value, StringComparison.OrdinalIgnoreCase))
                    {
                        SelectedNode = n;
                        return;
                    }
                }
                SelectedNode = null;
            }
        }

        /// <summary>Selects the country with this id; an id not listed clears the choice.</summary>
        public void SelectItem(int idCountry)
        {
            // The first node whose country Index matches is chosen. An id that no node has,
            // SqlStmt.NullInt included, ends with no node selected, which IdCountry then reads
            // back as SqlStmt.NullInt.
            foreach (Node n in Nodes)
            {
                CountryCacheObj c = n.Tag as CountryCacheObj;
                if (c != null && c.Index == idCountry)
                {
                    SelectedNode = n;
                    return;
                }
            }
            SelectedNode = null;
        }
    }
}
