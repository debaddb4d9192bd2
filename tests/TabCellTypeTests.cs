/*
 * Tests TabCellType as the designer sees it: its toolbox registration, the properties shown in the
 * property grid, the style templates it ships, the IsURL rule, and how its default page takes part
 * in page references, renaming and search. Each test builds a fresh cell type, and reference and
 * search locations start from a root location named Page1.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using GrapeCity.Forguncy.CellTypes;
using GrapeCity.Forguncy.Plugin;
using ServerDesignerCommon.Common;
using Xunit;

namespace TabManager.Tests
{
    public class TabCellTypeTests
    {
        /// <summary>
        /// Root location; LocationIndicator.AppendProperty adds " &gt; " and a property name, so
        /// the default page property is found at Page1 &gt; 默认页签.
        /// </summary>
        private static readonly LocationIndicator Root = new LocationIndicator("Page1");

        [Fact]
        public void RegistersWithNameCategoryIconAndDesigner()
        {
            var type = typeof(TabCellType);
            Assert.Equal("嵌套页面", new TabCellType().ToString());
            Assert.Equal("视图与导航", TypeDescriptor.GetAttributes(type).OfType<CategoryAttribute>().Single().Category);
            Assert.Equal("pack://application:,,,/TabManager;component/Resources/Icon.png", type.GetCustomAttribute<IconAttribute>().IconPath);
            Assert.Equal("TabManager.TabCellTypeDesigner, TabManager", type.GetCustomAttribute<DesignerAttribute>().DesignerTypeName);
            // The assembly's compiled WPF resources live under TabManager.g with lower-cased keys,
            // so the pack path's Resources/Icon.png is looked up as resources/icon.png.
            Assert.NotNull(new ResourceManager("TabManager.g", type.Assembly).GetStream("resources/icon.png"));
        }

        [Fact]
        public void PropertyGridShowsLocalizedPropertiesAndHidesTheRest()
        {
            var properties = TypeDescriptor.GetProperties(typeof(TabCellType), new System.Attribute[] { BrowsableAttribute.Yes });
            // Exactly these two properties are browsable; sorting makes the check independent of
            // descriptor order.
            Assert.Equal(new[] { "DefaultPageOrURL", "IsDefaultPageAlwaysOpen" }, properties.Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n));
            Assert.Equal("默认页签", properties["DefaultPageOrURL"].DisplayName);
            Assert.Equal("输入页名或URL地址", properties["DefaultPageOrURL"].Description);
            Assert.Equal("默认页", properties["IsDefaultPageAlwaysOpen"].DisplayName);
        }

        [Fact]
        public void StyleTemplatesComeFromTheShippedFile()
        {
            var support = typeof(TabCellType).GetCustomAttribute<CellTypeStyleTemplateSupportAttribute>();
            var part = support.TemplateParts.Single();
            Assert.Equal("TabItem", part.Name);
            // The single TabItem part supports all three states, so each template gives it Normal,
            // Hover and Selected styles.
            Assert.Equal(CellStates.Normal | CellStates.Hover | CellStates.Selected, part.SupportStates);
            Assert.Equal("_RS_Dark_ThemeStyle2", support.DefaultTemplateKey);
            // A new cell type starts with the default template key.
            Assert.Equal(support.DefaultTemplateKey, new TabCellType().TemplateKey);

            var dark = support.PresetTemplates.Single(t => t.Key == support.DefaultTemplateKey);
            var tabItem = dark.Styles["TabItem"];
            // Colour values are compared as the exact strings the template defines for each state.
            Assert.Equal(new[] { "Background 2", "Text 2" }, new[] { tabItem.NormalStyle.Background, tabItem.NormalStyle.Foreground });
            Assert.Equal(new[] { "Background 2 10", "Text2 25" }, new[] { tabItem.HoverStyle.Background, tabItem.HoverStyle.Foreground });
            Assert.Equal(new[] { "Background 2 75", "Text2 -80" }, new[] { tabItem.SelectedStyle.Background, tabItem.SelectedStyle.Foreground });

            var cellType = new TabCellType();
            // Template categories are display keys: GetDisplayString maps the two presets, in
            // preset order, to 深色 and 浅色, and returns an unknown word unchanged.
            Assert.Equal(new[] { "深色", "浅色" }, support.PresetTemplates.Select(t => cellType.GetDisplayString(t.Category)));
            Assert.Equal("NoSuchWord", cellType.GetDisplayString("NoSuchWord"));
        }

        /// <summary>
        /// Only http and https addresses count as URLs, with the scheme matched regardless of case;
        /// a page name or a blank value does not.
        /// </summary>
        [Theory]
        [InlineData("http://example.org", true)]
        [InlineData("HTTPS://Example.org", true)]
        [InlineData("Page2", false)]
        [InlineData(" ", false)]
        public void IsUrlOnlyForHttpAddresses(string value, bool isUrl)
        {
            Assert.Equal(isUrl, new TabCellType { DefaultPageOrURL = value }.IsURL);
        }

        [Fact]
        public void DefaultPageIsReferencedAndFollowsRename()
        {
            var cellType = new TabCellType { DefaultPageOrURL = "Page2" };
            var reference = cellType.GetPageNames(Root).Single();
            Assert.Equal("Page2", reference.Object);
            Assert.Equal("Page1 > 默认页签", reference.Location.ToString());

            // A rename whose old name differs leaves the value alone; a matching one is replaced.
            cellType.RenamePageName("Other", "Page3");
            Assert.Equal("Page2", cellType.DefaultPageOrURL);
            cellType.RenamePageName("Page2", "Page3");
            Assert.Equal("Page3", cellType.DefaultPageOrURL);
        }

        [Fact]
        public void UrlAndEmptyDefaultAreNoPageReference()
        {
            var cellType = new TabCellType { DefaultPageOrURL = "http://example.org" };
            Assert.Empty(cellType.GetPageNames(Root));
            // A URL default is neither a page reference nor renamed, even when it equals the old
            // name; an unset default gives no reference either.
            cellType.RenamePageName("http://example.org", "Page3");
            Assert.Equal("http://example.org", cellType.DefaultPageOrURL);
            Assert.Empty(new TabCellType().GetPageNames(Root));
        }

        [Fact]
        public void DefaultPageOrUrlIsSearchable()
        {
            // The URL is searchable even though it is not a page reference, and it is found at the
            // same location the page reference uses.
            var item = new TabCellType { DefaultPageOrURL = "http://example.org" }.EnumSearchableProperty(Root).Single();
            Assert.Equal("http://example.org", item.Value);
            Assert.Equal("Page1 > 默认页签", item.Location.ToString());
        }
    }
}
