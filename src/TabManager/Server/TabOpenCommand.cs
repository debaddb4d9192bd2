/*
 * Command that opens a tab either for a page (IsSelectPage true) or for an external URL with an
 * optional title. It also carries a reload mode and a list of values passed to the opened page.
 * PageName, Url, UrlTitle and each passed Source are untyped, so each may hold a plain string or a
 * formula object. The interface members let the designer find page references, rename pages,
 * collect formula references and search property values. They inspect every property whatever the
 * current mode is.
 */
using System.Collections.Generic;
using ServerDesignerCommon.Common;
using System.ComponentModel;
using GrapeCity.Forguncy.Commands;
using GrapeCity.Forguncy.Plugin;
using TabManager.Attribute;
using TabManager.Model;

namespace TabManager
{
    [System.ComponentModel.Designer("TabManager.TabOpenCommandDesigner, TabManager")]
    [Icon("pack://application:,,,/TabManager;component/Resources/Icon.png")]
    [ResourcesCategory("Command_Category_Navigate")]
    public class TabOpenCommand : Command, IReferencePage, IReferenceFormula, IPropertySearchable
    {
        public TabOpenCommand()
        {
            // Defaults match the DefaultValue attributes below: page mode, and the
            // OpenExistedTabOnlyReloadWhenPassedDataChange mode.
            IsSelectPage = true;
            UsedMode = TabOpenMode.OpenExistedTabOnlyReloadWhenPassedDataChange;
        }

        [DefaultValue(true)]
        public bool IsSelectPage { get; set; }

        [DefaultValue(null)]
        public object PageName { get; set; }

        [DefaultValue(null)]
        public object Url { get; set; }

        [DefaultValue(null)]
        public object UrlTitle { get; set; }

        [DefaultValue(TabOpenMode.OpenExistedTabOnlyReloadWhenPassedDataChange)]
        public TabOpenMode UsedMode { get; set; }

        [DefaultValue(null)]
        public List<PassedValue> PassedValueList { get; set; }

        #region check

        public IEnumerable<LocatedObject<string>> GetPageNames(LocationIndicator location)
        {
            // Only a non-empty string counts as a page reference; a formula object gives no result
            // here.
            if (!string.IsNullOrEmpty(PageName as string))
            {
                yield return new LocatedObject<string>(
                    PageName as string,
                    location.AppendProperty(TabManager.Properties.Resources.TabOpenCommand_Page));
            }
        }

        #endregion

        #region rename

        public void RenamePageName(string oldName, string newName)
        {
            // A string PageName is replaced only on an exact, case-sensitive match with oldName.
            if (Equals(PageName, oldName))
                PageName = newName;
        }

        #endregion

        public IEnumerable<LocatedObject<object>> GetFormulaReferObjects(LocationIndicator location)
        {
            // Reports formula references in this order: page name, passed-value sources, URL, then
            // URL title. Plain strings are skipped.
            if (PageName is IFormulaReferObject)
            {
                yield return new LocatedObject<object>(PageName, location.AppendProperty(
                    TabManager.Properties.Resources.TabOpenCommand_Page));
            }

            // Sources are reported only when a page name is set. They are placed at the command's
            // own location with no property appended, and Target values are not reported.
            if (PageName != null && PassedValueList != null)
            {
                foreach (var tabParameter in PassedValueList)
                {
                    if (tabParameter.Source is IFormulaReferObject)
                    {
                        yield return new LocatedObject<object>(tabParameter.Source, location
                            );
                    }
                }
            }

            if (Url is IFormulaReferObject)
            {
                yield return new LocatedObject<object>(Url, location.AppendProperty(
                    TabManager.Properties.Resources.TabOpenCommand_Url));
            }

            if (UrlTitle is IFormulaReferObject)
            {
                yield return new LocatedObject<object>(UrlTitle, location.AppendProperty(
                    TabManager.Properties.Resources.TabOpenCommand_Title));
            }
        }

        public IEnumerable<FindResultItem> EnumSearchableProperty(LocationIndicator location)
        {
            // Always yields the page, URL and title entries, with null values when they are unset,
            // then one Source entry and one Target entry for each passed value.
            yield return new FindResultItem()
            {
                Location = location.AppendProperty(TabManager.Properties.Resources.TabOpenCommand_SelectPage).AppendProperty(TabManager.Properties.Resources.TabOpenCommand_Page),
                Value = PageName?.ToString()
            };

            yield return new FindResultItem()
            {
                Location = location.AppendProperty(TabManager.Properties.Resources.TabOpenCommand_SelectUrl).AppendProperty(TabManager.Properties.Resources.TabOpenCommand_Url),
                Value = Url?.ToString()
            };

            yield return new FindResultItem()
            {
                Location = location.AppendProperty(TabManager.Properties.Resources.TabOpenCommand_SelectUrl).AppendProperty(TabManager.Properties.Resources.TabOpenCommand_Title),
                Value = UrlTitle?.ToString()
            };

            if (PassedValueList != null)
            {
                foreach (var passedValue in PassedValueList)
                {
                    yield return new FindResultItem()
                    {
                        Location = location.AppendProperty(TabManager.Properties.Resources.TabOpenCommand_SelectPage).AppendProperty(TabManager.Properties.Resources.TabOpenCommand_Source),
                        Value = passedValue.Source?.ToString()
                    };

                    yield return new FindResultItem()
                    {
                        Location = location.AppendProperty(TabManager.Properties.Resources.TabOpenCommand_SelectPage).AppendProperty(TabManager.Properties.Resources.TabOpenCommand_TargetCellName),
                        Value = passedValue.Target?.ToString()
                    };
                }
            }
        }

        public override string ToString()
        {
            return TabManager.Properties.Resources.TabOpenCommand;
        }
    }
}
