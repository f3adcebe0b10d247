/*
 * Classifies free-text appliance descriptions into EPrivibexCategory values, and maps between
 * those values and their display names. GetCategory scans the private mCategory table of keyword
 * lists, while GetCategoryEnum works from the public CategoryName dictionary. Both tables are
 * filled once when the type is initialized and are kept separately, so each method depends only on
 * its own table.
 */
namespace Torlafen.RoutePlanning.Privibex
{
    using System.Collections.Generic;

    /// <summary>
    /// Maps appliance descriptions to EPrivibexCategory values and back to their display names.
    /// </summary>
    public static class ImportCategory
    {
        /// <summary>
        /// Gives the display name for each category except Unknow, which has no entry. Indexing
        /// with Unknow therefore throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<EPrivibexCategory, string> CategoryName = new Dictionary<EPrivibexCategory, string>
        {
            { EPrivibexCategory.BigAgd, "Wielkogabarytowy sprzęt AGD" },
            { EPrivibexCategory.SamllAgd, "Mały sprzęt AGD" },
            { EPrivibexCategory.It, "Sprzęt IT" },
            { EPrivibexCategory.Rtv, "RTV" },
            { EPrivibexCategory.Light, "Oświetlenie" },
            { EPrivibexCategory.Other, "Pozostałe" }
        };

        /// <summary>
        /// Pairs one category with the keywords that select it in GetCategory.
        /// </summary>
        private class Category
        {
            public EPrivibexCategory CatEnum;
            public string[]       Elements;
        }

        /// <summary>
        /// The array order is the match priority. GetCategory returns the first category whose
        /// keyword occurs in the input, so a description containing keywords from two categories
        /// lands in the earlier one. Each list except the last starts with its category's display
        /// name, so those display names classify to their own category.
        /// </summary>
        private static Category[] mCategory = new Category[6] 
        {
            new Category()
            {
                CatEnum  = EPrivibexCategory.BigAgd, 
                Elements = new string[]
                { 
                    "Wielkogabarytowy sprzęt AGD",	
                    "Chłodziarki",	
                    "Zamrażarki",	
                    "Pralki",	
                    "Suszarki do ubrań",	
                    "Zmywarki",	
                    "Kuchenki",	
                    "Piece elektryczne",	
                    "Elektryczne płyty grzejne",	
                    "Mikrofalówki",	
                    "Ekspresy ciśnieniowe",	
                    "Podgrzewacze wody",	
                    "Grzejniki elektryczne",	
                    "Wentylatory elektryczne",	
                    "Urządzenia klimatyzacyjne" 
                }
            },
            new Category()
            {
                CatEnum = EPrivibexCategory.SamllAgd, 
                Elements = new string[]
                { 
                    "Mały sprzęt AGD", 
                    "Odkurzacze", 
                    "Żelazka", 
                    "Tostery", 
                    "Frytkownice", 
                    "Młynki do kawy", 
                    "Noże elektryczne", 
                    "Zegary", 
                    "Wagi" 
                }
            },
            new Category()
            {
                CatEnum = EPrivibexCategory.It, 
                Elements = new string[]
                { 
                    "Sprzęt IT", 
                    "Komputery osobiste stacjonarne",
                    "Monitory", 
                    "Komponenty IT (procesor, mysz, klawiatura)", 
                    "Laptopy", 
                    "Notebooki", 
                    "Drukarki", 
                    "Sprzęt kopiujący", 
                    "Elektroniczne maszyny do pisania", 
                    "Kalkulatory kieszonkowe i biurowe", 
                    "Tablety", 
                    "UPS-y", 
                    "Faksy", 
                    "Telefony" 
                }
            },
            new Category()
            {
                CatEnum  = EPrivibexCategory.Rtv, 
                Elements = new string[]
                { 
                    "RTV",
                    "Odbiorniki radiowe", 
                    "Odbiorniki telewizyjne", 
                    "Kamery video", 
                    "Sprzęt video", 
                    "Sprzęt hi-fi" 
                }
            },
            new Category()
            {
                CatEnum = EPrivibexCategory.Light,	
                Elements = new string[]
                { 
                    "Oświetlenie", 
                    "Świetlówki liniowe", 
                    "Swietlówki kompaktowe (energooszczędne)", 
                    "Wysokoprężne i niskoprężne lampy wyładowcze", 
                    "Oprawy oświetleniowe" 
                }
            },	
            new Category()
            {
                CatEnum = EPrivibexCategory.Other, 
                Elements = new string[]
                { 
                    "Wiertarki", 
                    "Maszyny do szycia", 
                    "Narzędzia", 
                    "Gry video", 
                    "Zabawki", 
                    "Sprzęt medyczny", 
                    "Przyrządy do nadzoru i kontroli", 
                    "Automaty do wydawania" 
                }
            }
        };

        /// <summary>
        /// Does a linear search over the display names, ignoring case. Null or an unlisted name
        /// yields Unknow; for example, "rtv" returns Rtv.
        /// </summary>
        public static EPrivibexCategory GetCategoryEnum(string name)
        {
            foreach (EPrivibexCategory en in CategoryName.Keys)
            {
                if (string.Equals(name, CategoryName[en], System.StringComparison.OrdinalIgnoreCase))
                    return en;
            }
            return EPrivibexCategory.Unknow;
        }

        /// <summary>
        /// Uses a substring match, not equality: a keyword only has to appear somewhere in element,
        /// ignoring case. For example, "Pralki automatyczne" contains "Pralki" and returns BigAgd,
        /// while "Zegary ścienne" returns SamllAgd through "Zegary". Null, empty or unmatched text
        /// yields Unknow.
        /// </summary>
        public static EPrivibexCategory GetCategory(string element)
        {
            if (!string.IsNullOrEmpty(element))
            {
                foreach (Category c in mCategory)
                {
                    foreach (string el in c.Elements)
                        if (element.IndexOf(el, System.StringComparison.OrdinalIgnoreCase) >= 0)
                            return c.CatEnum;
                }
            }
            return EPrivibexCategory.Unknow;
        }
    }
}
