/*
 * View model behind the TabOpenCommand editor. Setting Model loads a command's mode, the values of
 * that mode, the reload flag and the passed-value rows, and opens the advanced sections that carry
 * data. Reading Model builds a new TabOpenCommand from the current state and drops the values that
 * belong to the other mode. Rows are edited through SelectedPassValue with add, delete and move
 * operations, each of which updates the selection. Model must be set before the row operations or
 * a page-mode read of Model, because only its setter creates PassedValueList.
 */
using System.Collections.Generic;
using CommonUtilities;
using System.Collections.ObjectModel;
using System.Linq;
using GrapeCity.Forguncy.Commands;
using GrapeCity.Forguncy.Plugin;
using TabManager.Model;

namespace TabManager.ViewModel
{
    public class TabViewModel : PropertyChangedObjectBase
    {
        public TabViewModel()
        {
            // The three holders exist from construction, so Model can use their Value directly.
            PageName = new FormularPropertyBase();
            Url = new FormularPropertyBase();
            UrlTitle = new FormularPropertyBase();
        }

        public Command Model
        {
            get
            {
                // The reload flag of the active mode decides UsedMode. For example, page mode with
                // IsPageAlwaysReload true gives OpenExistedTabAlwaysReload whatever
                // IsUrlAlwaysReload holds.
                var isAlwaysReload = IsSelectPage ? IsPageAlwaysReload : IsUrlAlwaysReload;
                // Each read returns a new command. Url is copied in both modes, while UrlTitle is
                // emptied in page mode, and PageName and the passed list are emptied in URL mode.
                return new TabOpenCommand()
                {
                    IsSelectPage = IsSelectPage,

                    UsedMode = isAlwaysReload
                        ? TabOpenMode.OpenExistedTabAlwaysReload
                        : TabOpenMode.OpenExistedTabOnlyReloadWhenPassedDataChange,


                    UrlTitle = IsSelectPage ? "" : UrlTitle.Value,
                    Url = Url.Value,

                    PageName = IsSelectPage ? PageName.Value : "",

                    PassedValueList = IsSelectPage
                        ? PassedValueList.Select(s => new PassedValue() {Source = s.Source.Value, Target = s.Target.Value})
                            .ToList()
                        : new List<PassedValue>()
                };
            }

            set
            {
                // Anything other than a TabOpenCommand, null included, is ignored and leaves the
                // state unchanged.
                if (!(value is TabOpenCommand tabOpenCommand))
                {
                    return;
                }

                // Only the flag for the command's mode is turned on; the other flag is not cleared
                // here.
                if (tabOpenCommand.IsSelectPage)
                {
                    IsSelectPage = true;
                }
                else
                {
                    IsSelectUrl = true;
                }

                // 属性 
                if (tabOpenCommand.IsSelectPage)
                {
                    // Only the active mode's values are loaded; the other mode's holders and
                    // reload flag keep what they held before.
                    PageName.Value = tabOpenCommand.PageName;
                    IsPageAlwaysReload = tabOpenCommand.UsedMode == TabOpenMode.OpenExistedTabAlwaysReload;
                }
                else
                {
                    Url.Value = tabOpenCommand.Url;
                    UrlTitle.Value = tabOpenCommand.UrlTitle;
                    IsUrlAlwaysReload = tabOpenCommand.UsedMode == TabOpenMode.OpenExistedTabAlwaysReload;
                }

                // 传参数 
                if (tabOpenCommand.PassedValueList == null || (tabOpenCommand.PassedValueList.Count == 0))
                {
                    // A missing or empty list becomes one blank row, so the list holds at least
                    // one row after loading.
                    PassedValueList = new ObservableCollection<PassedValueListViewModel>() { new PassedValueListViewModel(null, null) };
                }
                else
                {
                    var list = tabOpenCommand.PassedValueList.Select(v => new PassedValueListViewModel(v.Source, v.Target)).ToList();
                    PassedValueList = new ObservableCollection<PassedValueListViewModel>(list);
                }

                #region 高级设置展开逻辑

                // 使用页面 
                if (IsPageAlwaysReload || HasValidPassValueList)
                {
                    // Advanced sections are only opened here, never closed. Both checks run in
                    // either mode, so a reload flag left from an earlier load also counts.
                    IsPageAdvanceSettingVisible = true;
                }

                // 使用外部Url
                if (!string.IsNullOrEmpty(UrlTitle.Value as string) || IsUrlAlwaysReload)
                {
                    // A title counts only when it is a non-empty string; a formula title on its
                    // own does not open the URL section.
                    IsUrlAdvanceSettingVisible = true;
                }

                #endregion
            }
        }

        /// <summary>
        /// False when there are no rows. With one row it is true unless both Source and Target
        /// values are null, so the single blank row added on load gives false. Two or more rows
        /// count as valid even when they are blank.
        /// </summary>
        private bool HasValidPassValueList
        {
            get
            {
                if (PassedValueList.Count == 0) return false;
                if (PassedValueList.Count == 1)
                {
                    if (PassedValueList[0].Source?.Value == null)
                    {
                        return PassedValueList[0].Target?.Value != null;
                    }

                    return true;
                }

                return true;
            }
        }

        public FormularPropertyBase PageName { get; set; }


        #region + - 传参

        private PassedValueListViewModel _selectedPassValue;
        public PassedValueListViewModel SelectedPassValue
        {
            get => _selectedPassValue;
            set
            {
                // Raises PropertyChanged on every set, even when the same row is assigned again.
                _selectedPassValue = value;
                OnPropertyChanged(nameof(SelectedPassValue));
            }
        }

        #endregion

        #region 跳转页面

        private bool _isSelectPage;
        private bool _isSelectUrl;

        public bool IsSelectPage
        {
            get => _isSelectPage;
            set
            {
                if (value != _isSelectPage)
                {
                    _isSelectPage = value;
                    OnPropertyChanged(nameof(IsSelectPage));
                }
            }
        }
        
        public bool IsSelectUrl
        {
            get => _isSelectUrl;
            set
            {
                if (value != _isSelectUrl)
                {
                    _isSelectUrl = value;
                    OnPropertyChanged(nameof(IsSelectUrl));
                }
            }
        }

        public string PageAdvanceSettingMessage => IsPageAdvanceSettingVisible
            ? TabManager.Properties.Resources.TabOpenCommand_HideAdvancedSettings
            : TabManager.Properties.Resources.TabOpenCommand_ShowAdvancedSettings;

        private bool _isPageAdvanceSettingVisible;

        public bool IsPageAdvanceSettingVisible 
        {
            get => _isPageAdvanceSettingVisible;
            set
            {
                if (value != _isPageAdvanceSettingVisible)
                {
                    _isPageAdvanceSettingVisible = value;
                    OnPropertyChanged(nameof(IsPageAdvanceSettingVisible));
                    // PageAdvanceSettingMessage is computed from this flag, so its change is
                    // raised too.
                    OnPropertyChanged(nameof(PageAdvanceSettingMessage));
                }
            }
        }

        private bool _isPageAlwaysReload;
        public bool IsPageAlwaysReload
        {
            get => _isPageAlwaysReload;
            set
            {
                if (value != _isPageAlwaysReload)
                {
                    _isPageAlwaysReload = value;
                    OnPropertyChanged(nameof(IsPageAlwaysReload));
                }
            }
        }

        private ObservableCollection<PassedValueListViewModel> _passedValueList;
        public ObservableCollection<PassedValueListViewModel> PassedValueList
        {
            get => _passedValueList;
            set
            {
                // Replaces the whole collection; additions and removals inside it are reported by
                // ObservableCollection itself.
                _passedValueList = value;
                OnPropertyChanged(nameof(PassedValueList));
            }
        }

        /// <summary>
        /// Appends a blank row and makes it the selection.
        /// </summary>
        public void AddPassedValue()
        {
            var emptyPassValue = new PassedValueListViewModel(null, null);
            PassedValueList.Add(emptyPassValue);
            SelectedPassValue = emptyPassValue;
        }

        public void DeletePassedValue()
        {
            if (SelectedPassValue == null) return;
            // The index is taken before removal, so the row at or just before that position can be
            // selected afterwards.
            var index = PassedValueList.IndexOf(SelectedPassValue);
            PassedValueList.Remove(SelectedPassValue);

            // 如果删除后，列表中没有数据了，则添加默认数据 
            if (PassedValueList.Count == 0)
            {
                // Deleting the only row leaves one blank row, which AddPassedValue selects.
                AddPassedValue();
            }
            else if (0 < index && PassedValueList.Count == index)
            {
                // The last row was removed, so the new last row is selected; for example, deleting
                // C from [A, B, C] at index 2 leaves a count of 2 and selects B.
                SelectedPassValue = PassedValueList[index - 1];
            }
            else
            {
                // Otherwise the row that moved into the removed slot is selected; for example,
                // deleting A from [A, B, C] selects B at index 0.
                SelectedPassValue = PassedValueList[index];
            }
        }

        public void MoveUpPassedValue()
        {
            if (SelectedPassValue == null) return;

            int index = PassedValueList.IndexOf(SelectedPassValue);
            // Nothing happens for the first row or for a row that is not in the list.
            if (index <= 0) return;

            // The moved row is a clone, so the list and SelectedPassValue end up holding a new
            // instance rather than the original row.
            var newPassValue = SelectedPassValue.Clone() as PassedValueListViewModel;

            PassedValueList.RemoveAt(index);
            // For example, moving C up in [A, B, C] removes index 2 and inserts its clone at 1,
            // giving [A, C', B].
            PassedValueList.Insert(index - 1, newPassValue);
            SelectedPassValue = newPassValue;
        }


        public void MoveDownPassedValue()
        {
            if (SelectedPassValue == null) return;

            int index = PassedValueList.IndexOf(SelectedPassValue);
            // Stops for a row that is not in the list or for the last row: with 3 rows, index 2
            // exceeds Count - 2 = 1.
            if (index < 0 || PassedValueList.Count - 2 < index) return;

            var newPassValue = SelectedPassValue.Clone() as PassedValueListViewModel;

            PassedValueList.RemoveAt(index);
            // After RemoveAt the list is one shorter, so index + 1 is at most its new count; for
            // example, [A, B, C] with B selected gives [A, C, B'].
            PassedValueList.Insert(index + 1, newPassValue);
            SelectedPassValue = newPassValue;
        }

        #endregion

        #region URL

        public FormularPropertyBase Url { get; set; }
        public FormularPropertyBase UrlTitle { get; set; }

        public bool IsUrlAdvanceSettingVisible
        {
            get => _isUrlAdvanceSettingVisible;
            set
            {
                if (value != _isUrlAdvanceSettingVisible)
                {
                    _isUrlAdvanceSettingVisible = value;
                    OnPropertyChanged(nameof(IsUrlAdvanceSettingVisible));
                    // UrlAdvanceSettingMessage depends on this flag, so its change is raised too.
                    OnPropertyChanged(nameof(UrlAdvanceSettingMessage));
                }
            }
        }

        public string UrlAdvanceSettingMessage => IsUrlAdvanceSettingVisible
            ? TabManager.Properties.Resources.TabOpenCommand_HideAdvancedSettings
            : TabManager.Properties.Resources.TabOpenCommand_ShowAdvancedSettings;

        private bool _isUrlAdvanceSettingVisible;


        private bool _isUrlAlwaysReload;
        public bool IsUrlAlwaysReload
        {
            get => _isUrlAlwaysReload;
            set
            {
                if (value != _isUrlAlwaysReload)
                {
                    _isUrlAlwaysReload = value;
                    OnPropertyChanged(nameof(IsUrlAlwaysReload));
                }
            }
        }
        #endregion
    }
}
