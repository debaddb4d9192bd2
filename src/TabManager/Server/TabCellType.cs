/*
 * Cell type whose designer properties hold a default page name or an absolute http(s) URL, plus a
 * style template key. IsURL classifies DefaultPageOrURL. The page-reference members GetPageNames
 * and RenamePageName act only when that value is a page name, so a URL is never reported or
 * renamed as a page. EnumSearchableProperty exposes the value to find, and GetDisplayString
 * resolves resource keys to localized text.
 */
using System.Collections.Generic;
using ServerDesignerCommon.Common;
using System.ComponentModel;
using GrapeCity.Forguncy.CellTypes;
using GrapeCity.Forguncy.Plugin;
using TabManager.Attribute;
using TabManager.Properties;

namespace TabManager
{
    [TabManager.Attribute.TabCellTypeStyleTemplateSupport()]
    [SupportUsingScope(PageScope.Page, ListViewScope.None)]
    [System.ComponentModel.Designer("TabManager.TabCellTypeDesigner, TabManager")]
    [Icon("pack://application:,,,/TabManager;component/Resources/Icon.png")]
    [ResourcesCategory("CellType_Category_Navigation")]
    public class TabCellType : CellType, IStyleTemplateSupport, IReferencePage, IPropertySearchable
    {
        public TabCellType()
        {
            // Starts on the default style template, which matches the DefaultValue attribute on
            // TemplateKey.
            TemplateKey = TabManagerDefaultStyle.StyleKey;
        }

        #region 功能样式

        [ResourcesDisplayName("TabPlugin_DefaultPageNameOrURL")]
        [ResourcesDescription("TabPlugin_DefaultPage_Description")]
        public string DefaultPageOrURL { get; set; }

        [ResourcesDisplayName("TabPlugin_DefaultPageAlwaysOpen")]
        [DefaultValue(false)]
        public bool IsDefaultPageAlwaysOpen { get; set; }


        /// <summary>
        /// Computed and hidden from the property grid; it has no setter, so it only reflects
        /// DefaultPageOrURL.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool IsURL
        {
            get
            {
                if (string.IsNullOrWhiteSpace(DefaultPageOrURL))
                    return false;

                var urlLowerCase = DefaultPageOrURL.ToLowerInvariant();
                return urlLowerCase.StartsWith("http://") || urlLowerCase.StartsWith("https://");
            }
        }

        [Browsable(false)]
        [DefaultValue(TabManagerDefaultStyle.StyleKey)]
        public string TemplateKey { get; set; }


        #endregion

        #region 页引用

        public IEnumerable<LocatedObject<string>> GetPageNames(LocationIndicator location)
        {
            if (!IsURL && !string.IsNullOrEmpty(DefaultPageOrURL))
            {
                yield return new LocatedObject<string>(DefaultPageOrURL,
                    location.AppendProperty(TabManager.Properties.Resources.TabPlugin_DefaultPageNameOrURL));
            }
        }

        public void RenamePageName(string oldName, string newName)
        {
            // Exact, case-sensitive match; a URL value is left unchanged even if it equals
            // oldName.
            if (!IsURL && string.Equals(DefaultPageOrURL, oldName))
                DefaultPageOrURL = newName;
        }

        #endregion
        
        public IEnumerable<FindResultItem> EnumSearchableProperty(LocationIndicator location)
        {
            // Yields one item even when the value is null or a URL.
            yield return new FindResultItem()
            {
                Location = location.AppendProperty(TabManager.Properties.Resources.TabPlugin_DefaultPageNameOrURL),
                Value = DefaultPageOrURL
            };
        }

        public override string ToString()
        {
            return TabManager.Properties.Resources.TabPlugin;
        }

        public override string GetDisplayString(string str)
        {
            // Treats str as a resource key and falls back to str itself when the resource is
            // missing or empty.
            var text = Properties.Resources.ResourceManager.GetString(str);
            if (!string.IsNullOrEmpty(text))
                return text;
            return str;
        }
    }
}
