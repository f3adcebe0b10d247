/*
 * Exposes the groups of a DotNetBar ExplorerBar to accessibility clients such as screen readers.
 * The control's accessibility object is replaced by one that reports a read-only list whose
 * children are the bar's groups. Each ExplorerBarGroupItem is wrapped in a new object on every
 * request, and that object reads its bounds, name and description straight from the group; other
 * items supply their own AccessibleObject. The wrapper finds its parent through the control's
 * AccessibilityObject, which WinForms builds from CreateAccessibilityInstance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Drawing;

namespace Torlafen.CommonComp
{
    public class ExplorerBarWithAccessibility : ExplorerBar
    {
        /// <summary>
        /// WinForms calls this to build AccessibilityObject, so every accessibility query on the
        /// bar goes through the nested list object below.
        /// </summary>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new ExplorerBarAccessibleObject(this);
        }

        public class ExplorerBarAccessibleObject : Control.ControlAccessibleObject
        {
            private ExplorerBarWithAccessibility Control;

            public ExplorerBarAccessibleObject(ExplorerBarWithAccessibility ctrl)
                : base(ctrl)
            {
                Control = ctrl;
            }

            public override int GetChildCount()
            {
                return Control.Groups.Count;
            }

            /// <summary>
            /// Out-of-range indexes, including negative ones, yield null; a new wrapper is created
            /// on every call, so callers never receive a cached instance.
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                if (index >= 0 && index < Control.Groups.Count)
                {
                    ExplorerBarGroupItem groupItem = Control.Groups[index] as ExplorerBarGroupItem;
                    if (groupItem != null)
                    {
                        return new ExplorerBarGroupItemAccessibleObject(Control, groupItem);
                    }
                    else
                    {
                        // Groups that are not ExplorerBarGroupItem fall back to the accessible
                        // object the item itself provides.
                        return ((BaseItem)Control.Groups[index]).AccessibleObject;
                    }
                }
                return null;
            }

            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.List;
                }
            }

            public override AccessibleStates State
            {
                get
                {
                    return AccessibleStates.ReadOnly;
                }
            }
        }

        public class ExplorerBarGroupItemAccessibleObject : AccessibleObject
        {
            private ExplorerBarWithAccessibility Control;
            private ExplorerBarGroupItem GroupItem;

            public ExplorerBarGroupItemAccessibleObject(ExplorerBarWithAccessibility exBarWithAccessibility, ExplorerBarGroupItem groupItem)
            {
                Control = exBarWithAccessibility;
                GroupItem = groupItem;
            }

            /// <summary>
            /// Resolves to the bar's list object through Parent, and is null if the control's
            /// AccessibilityObject is of another type.
            /// </summary>
            private ExplorerBarAccessibleObject ParentControl
            {
                get
                {
                    return this.Parent as ExplorerBarAccessibleObject;
                }
            }

            internal int ID
            {
                get
                {
                    for (int i = 0; i < ParentControl.GetChildCount(); i++)
                    {
                        if (ParentControl.GetChild(i) == this)
                            return i;
                    }

                    return -1;
                }
            }

            /// <summary>
            /// Group bounds are in the bar's client coordinates, and accessibility clients expect
            /// screen coordinates, hence the conversion.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    return Control.RectangleToScreen(GroupItem.Bounds);
                }
            }

            /// <summary>
            /// Setting the accessible name renames the group's visible text.
            /// </summary>
            public override string Name
            {
                get
                {
                    return GroupItem.Text;
                }
                set
                {
                    GroupItem.Text = value;
                }
            }

            /// <summary>
            /// The description exposes the group's Name rather than its caption.
            /// </summary>
            public override string Description
            {
                get
                {
                    return GroupItem.Name;
                }
            }

            public override AccessibleObject Parent
            {
                get
                {
                    return Control.AccessibilityObject;
                }
            }
        }
    }
}
