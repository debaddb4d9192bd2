/*
 * Tests TabOpenCommand's registration, page references, formula and search reporting, and its
 * designer's checker. The private Formula and Context classes play the designer's formula objects
 * and builder context. Check loads the designer named by the command's Designer attribute, hands
 * it the command and collects its errors, as Program.Check does for commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using GrapeCity.Forguncy.Plugin;
using ServerDesignerCommon.Common;
using TabManager.Model;
using Xunit;

namespace TabManager.Tests
{
    public class TabOpenCommandTests
    {
        private static readonly LocationIndicator Root = new LocationIndicator("Page1");

        /// <summary>
        /// An empty formula marker; tests tell formulas apart by reference, not by content.
        /// </summary>
        private class Formula : IFormulaReferObject
        {
        }

        private class Context : IBuilderCommandContext
        {
            /// <summary>
            /// The current page is Page1, so a command that opens Page1 should be reported.
            /// </summary>
            public string PageName => "Page1";
        }

        private static IEnumerable<ForguncyErrorInfo> Check(TabOpenCommand command)
        {
            var designerType = Type.GetType(typeof(TabOpenCommand).GetCustomAttribute<DesignerAttribute>().DesignerTypeName, true);
            var designer = Activator.CreateInstance(designerType);
            // Sets the designer's Command property as CommandDesigner<T> declares it; ToList runs
            // the checker at once.
            designerType.GetProperty("Command").SetValue(designer, command);
            return ((ICommandChecker)designer).CheckCommandErrors(new Context()).ToList();
        }

        [Fact]
        public void RegistersWithNameCategoryIconAndDesigner()
        {
            var type = typeof(TabOpenCommand);
            Assert.Equal("打开选项卡", new TabOpenCommand().ToString());
            Assert.Equal("视图与导航", TypeDescriptor.GetAttributes(type).OfType<CategoryAttribute>().Single().Category);
            Assert.Equal("pack://application:,,,/TabManager;component/Resources/Icon.png", type.GetCustomAttribute<IconAttribute>().IconPath);
            // Only the designer's simple name is compared, so any assembly-qualified name in the
            // attribute passes as long as it loads.
            Assert.Equal("TabOpenCommandDesigner", Type.GetType(type.GetCustomAttribute<DesignerAttribute>().DesignerTypeName, true).Name);
        }

        [Fact]
        public void PageNameIsReferencedAndFollowsRename()
        {
            var command = new TabOpenCommand { PageName = "Page2" };
            var reference = command.GetPageNames(Root).Single();
            Assert.Equal("Page2", reference.Object);
            Assert.Equal("Page1 > 打开页面", reference.Location.ToString());

            command.RenamePageName("Other", "Page3");
            Assert.Equal("Page2", command.PageName);
            command.RenamePageName("Page2", "Page3");
            Assert.Equal("Page3", command.PageName);

            // PageName also takes a formula object, and a formula is not a page reference.
            Assert.Empty(new TabOpenCommand { PageName = new Formula() }.GetPageNames(Root));
        }

        [Fact]
        public void FormulasAreReportedWithTheirLocations()
        {
            var pageName = new Formula();
            var source = new Formula();
            var url = new Formula();
            var title = new Formula();
            var command = new TabOpenCommand
            {
                PageName = pageName,
                Url = url,
                UrlTitle = title,
                PassedValueList = new List<PassedValue> { new PassedValue { Source = source, Target = "A1" }, new PassedValue { Source = "text", Target = "B1" } }
            };

            var formulas = command.GetFormulaReferObjects(Root).ToList();
            // The order is page name, passed-value sources, URL, then title. A passed-value source
            // is reported at the command's own location (Page1) rather than a property path, and
            // the plain string source is not a formula, so it is left out.
            Assert.Equal(new object[] { pageName, source, url, title }, formulas.Select(f => f.Object));
            Assert.Equal(new[] { "Page1 > 打开页面", "Page1", "Page1 > Url", "Page1 > 标题" }, formulas.Select(f => f.Location.ToString()));

            command.PageName = null;
            // With PageName null the passed-value source is dropped as well, so sources are
            // reported only while a page name is set.
            Assert.Equal(new object[] { url, title }, command.GetFormulaReferObjects(Root).Select(f => f.Object));
        }

        [Fact]
        public void PageUrlTitleAndPassedValuesAreSearchable()
        {
            var command = new TabOpenCommand
            {
                PageName = "Page2",
                Url = "http://example.org",
                UrlTitle = "Example",
                PassedValueList = new List<PassedValue> { new PassedValue { Source = "=A1", Target = "B1" } }
            };

            var items = command.EnumSearchableProperty(Root).ToList();
            // Both page and URL fields are searched whatever the mode: page-side values sit under
            // 选择页面 and URL-side ones under 选择url, and each passed value gives its source and then
            // its target.
            Assert.Equal(new[] { "Page2", "http://example.org", "Example", "=A1", "B1" }, items.Select(i => i.Value));
            Assert.Equal(new[]
            {
                "Page1 > 选择页面 > 打开页面", "Page1 > 选择url > Url", "Page1 > 选择url > 标题",
                "Page1 > 选择页面 > 来源", "Page1 > 选择页面 > 目标单元格名"
            }, items.Select(i => i.Location.ToString()));
        }

        /// <summary>
        /// A blank page name, a page equal to the context's Page1 and an empty URL each give one
        /// error of type Error, and a valid page or URL gives none. Only the field of the selected
        /// mode is checked, so the unused one may be null.
        /// </summary>
        [Theory]
        [InlineData(true, " ", null, "页面名不应该为空")]
        [InlineData(true, "Page1", null, "不能打开当前指令所在的页面")]
        [InlineData(true, "Page2", null, null)]
        [InlineData(false, null, "", "URL 地址不能为空")]
        [InlineData(false, null, "http://example.org", null)]
        public void CheckerReportsEmptyOrCurrentTargets(bool isSelectPage, string pageName, string url, string message)
        {
            var errors = Check(new TabOpenCommand { IsSelectPage = isSelectPage, PageName = pageName, Url = url });
            Assert.Equal(message == null ? new string[0] : new[] { message }, errors.Select(e => e.Message));
            Assert.All(errors, e => Assert.Equal(ForguncyErrorType.Error, e.ErrorType));
        }
    }
}
