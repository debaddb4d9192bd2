/*
 * Tests TabViewModel, the editing state behind the open-tab command's editor. Setting Model loads
 * a TabOpenCommand, and reading Model builds a command from the current state. The tests cover the
 * page and URL modes, the advanced-settings flags and the change notifications the view relies on.
 * They also cover editing of the passed-value rows, where the selected row decides what delete and
 * move act on.
 */
using System.Collections.Generic;
using System.Linq;
using TabManager.Model;
using TabManager.ViewModel;
using Xunit;

namespace TabManager.Tests
{
    public class TabViewModelTests
    {
        /// <summary>
        /// Setting Model loads the command; every test starts from this.
        /// </summary>
        private static TabViewModel Load(TabOpenCommand command)
        {
            return new TabViewModel { Model = command };
        }

        private static string[] Targets(TabViewModel viewModel)
        {
            // Each row's Target is a wrapper whose Value holds the cell name, so rows are compared
            // by that text.
            return viewModel.PassedValueList.Select(p => (string)p.Target.Value).ToArray();
        }

        [Fact]
        public void PageModeLoadsAndSavesTheCommand()
        {
            var viewModel = Load(new TabOpenCommand
            {
                PageName = "Page2",
                UsedMode = TabOpenMode.OpenExistedTabAlwaysReload,
                PassedValueList = new List<PassedValue> { new PassedValue { Source = "=A1", Target = "B1" } }
            });
            Assert.True(viewModel.IsSelectPage);
            Assert.Equal("Page2", viewModel.PageName.Value);
            // OpenExistedTabAlwaysReload loads as IsPageAlwaysReload. With a passed value present,
            // the page advanced settings start open and the message offers to hide them.
            Assert.True(viewModel.IsPageAlwaysReload);
            Assert.True(viewModel.IsPageAdvanceSettingVisible);
            Assert.Equal("隐藏高级设置", viewModel.PageAdvanceSettingMessage);
            Assert.False(viewModel.IsUrlAdvanceSettingVisible);

            // AddPassedValue appends a row and selects it, so the edit to C1 lands on the new
            // second row and is saved with it.
            viewModel.AddPassedValue();
            viewModel.SelectedPassValue.Target.Value = "C1";
            // Reading Model writes the current state back into a command.
            var saved = (TabOpenCommand)viewModel.Model;
            Assert.True(saved.IsSelectPage);
            Assert.Equal("Page2", saved.PageName);
            Assert.Equal(TabOpenMode.OpenExistedTabAlwaysReload, saved.UsedMode);
            Assert.Equal(new[] { "B1", "C1" }, saved.PassedValueList.Select(p => p.Target));
            Assert.Equal("=A1", saved.PassedValueList[0].Source);
        }

        [Fact]
        public void UrlModeLoadsAndSavesTheCommand()
        {
            var viewModel = Load(new TabOpenCommand { IsSelectPage = false, Url = "http://example.org", UrlTitle = "Example" });
            Assert.True(viewModel.IsSelectUrl);
            Assert.False(viewModel.IsSelectPage);
            Assert.True(viewModel.IsUrlAdvanceSettingVisible);
            Assert.False(viewModel.IsPageAdvanceSettingVisible);
            // The page advanced settings are closed in URL mode, so the message offers to show
            // them.
            Assert.Equal("显示高级设置", viewModel.PageAdvanceSettingMessage);

            var saved = (TabOpenCommand)viewModel.Model;
            Assert.False(saved.IsSelectPage);
            Assert.Equal("http://example.org", saved.Url);
            Assert.Equal("Example", saved.UrlTitle);
            // Saved from URL mode, PageName is empty rather than null, UsedMode falls back to
            // OpenExistedTabOnlyReloadWhenPassedDataChange, and no passed values are kept.
            Assert.Equal("", saved.PageName);
            Assert.Equal(TabOpenMode.OpenExistedTabOnlyReloadWhenPassedDataChange, saved.UsedMode);
            Assert.Empty(saved.PassedValueList);
        }

        [Fact]
        public void EmptyPassedValuesLoadAsOneEmptyRowWithAdvancedSettingsClosed()
        {
            var viewModel = Load(new TabOpenCommand { PageName = "Page2" });
            // An empty list loads as one row with a null target, and without real passed values
            // the advanced settings stay closed.
            Assert.Equal(new string[] { null }, Targets(viewModel));
            Assert.False(viewModel.IsPageAdvanceSettingVisible);
        }

        [Fact]
        public void LoadedListAndSelectedRowAreAnnouncedToTheView()
        {
            var viewModel = new TabViewModel();
            var changed = new List<string>();
            // Records each property name announced to the view.
            viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            viewModel.Model = new TabOpenCommand { PageName = "Page2" };
            Assert.Contains(nameof(TabViewModel.PassedValueList), changed);
            viewModel.AddPassedValue();
            Assert.Contains(nameof(TabViewModel.SelectedPassValue), changed);
        }

        [Fact]
        public void DeleteSelectsTheNextRowThenThePreviousAndKeepsOneRow()
        {
            var viewModel = Load(new TabOpenCommand
            {
                PageName = "Page2",
                PassedValueList = new List<PassedValue> { new PassedValue { Target = "A" }, new PassedValue { Target = "B" }, new PassedValue { Target = "C" } }
            });
            // Loading selects no row, so delete does nothing yet.
            viewModel.DeletePassedValue();
            Assert.Equal(new[] { "A", "B", "C" }, Targets(viewModel));

            viewModel.SelectedPassValue = viewModel.PassedValueList[1];
            // Deleting the middle row B selects the row after it, C.
            viewModel.DeletePassedValue();
            Assert.Equal(new[] { "A", "C" }, Targets(viewModel));
            Assert.Equal("C", viewModel.SelectedPassValue.Target.Value);

            // C is now last, so deleting it selects the row before it, A. Deleting A, the only
            // row, leaves a fresh empty row, which becomes selected.
            viewModel.DeletePassedValue();
            Assert.Equal("A", viewModel.SelectedPassValue.Target.Value);
            viewModel.DeletePassedValue();
            Assert.Equal(new string[] { null }, Targets(viewModel));
            Assert.Same(viewModel.PassedValueList[0], viewModel.SelectedPassValue);
        }

        [Fact]
        public void MoveUpAndDownStopAtTheEnds()
        {
            var viewModel = Load(new TabOpenCommand
            {
                PageName = "Page2",
                PassedValueList = new List<PassedValue> { new PassedValue { Target = "A" }, new PassedValue { Target = "B" } }
            });
            viewModel.SelectedPassValue = viewModel.PassedValueList[0];
            // The first row cannot move up, so nothing changes.
            viewModel.MoveUpPassedValue();
            Assert.Equal(new[] { "A", "B" }, Targets(viewModel));

            // Moving down swaps with the next row, and the selection follows the moved row to
            // index 1; at the end, a second move down does nothing.
            viewModel.MoveDownPassedValue();
            Assert.Equal(new[] { "B", "A" }, Targets(viewModel));
            Assert.Same(viewModel.PassedValueList[1], viewModel.SelectedPassValue);
            viewModel.MoveDownPassedValue();
            Assert.Equal(new[] { "B", "A" }, Targets(viewModel));

            // Moving up swaps back, and the selection again follows to index 0.
            viewModel.MoveUpPassedValue();
            Assert.Equal(new[] { "A", "B" }, Targets(viewModel));
            Assert.Same(viewModel.PassedValueList[0], viewModel.SelectedPassValue);
        }
    }
}
