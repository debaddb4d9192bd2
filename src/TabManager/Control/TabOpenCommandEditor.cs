/*
 * Edits the open-tab command by wrapping it in a TabViewModel that serves as the DataContext, so
 * reading and writing Command both go through the view model's Model. The button handlers hand the
 * adding, deleting and reordering of passed values to the view model, and two more handlers toggle
 * the advanced sections. A keyboard-focus handler walks up from the focused element and selects
 * the list row that contains it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GrapeCity.Forguncy.Commands;
using TabManager.Model;
using TabManager.ViewModel;

namespace TabManager.Control
{
    public partial class TabOpenCommandEditor : ICommandEditor
    {
        public TabOpenCommandEditor(TabOpenCommand command)
        {
            InitializeComponent();

            DataContext = new TabViewModel();
            // DataContext has to be set first, because the Command setter reaches the view model
            // through DataContext and would throw on null.
            Command = command;
        }

        public TabViewModel ViewModel
        {
            get
            {
                return DataContext as TabViewModel;
            }
        }

        #region command edit

        public Command Command
        {
            get
            {
                return ViewModel.Model;
            }

            set
            {
                // A command that is not a TabOpenCommand is stored as null.
                ViewModel.Model = value as TabOpenCommand;
            }
        }
        /// <summary>
        /// 返回命令属性是否验证通过
        /// </summary>
        /// <returns></returns>
        public bool Validate()
        {
            return true;
        }
        #endregion

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.AddPassedValue();
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DeletePassedValue();
        }

        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.MoveUpPassedValue();
        }

        private void DownButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.MoveDownPassedValue();
        }

        private void Toggle_Page_Advance_Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.IsPageAdvanceSettingVisible = !ViewModel.IsPageAdvanceSettingVisible;
        }

        private void Toggle_Url_Advance_Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.IsUrlAdvanceSettingVisible = !ViewModel.IsUrlAdvanceSettingVisible;
        }

        /// <summary>
        /// Focusing a control nested inside a list row selects that row, and focus that lands
        /// outside any row changes nothing.
        /// </summary>
        private void OnListviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var clickedItem = GetListViewItem(e.OriginalSource as Visual);
            if (clickedItem != null)
            {
                clickedItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Climbs through parents until it reaches a ListViewItem, and returns null once it passes
        /// the root without finding one.
        /// </summary>
        private ListViewItem GetListViewItem(DependencyObject control)
        {
            while (control != null && !(control is ListViewItem))
            {
                control = GetParent(control);
            }

            return control as ListViewItem;
        }

        /// <summary>
        ///  获取依赖对象的父元素。
        /// 如果所在元素是控件，则返回控件的父元素；如果元素不是控件，则返回逻辑父元素。
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private DependencyObject GetParent(DependencyObject element)
        {
            DependencyObject parent = null;

            // The visual parent is tried first, and non-Visual elements or elements with no visual
            // parent fall back to the logical parent, so the walk can get past content elements as
            // well.
            if (element is Visual)
            {
                parent = VisualTreeHelper.GetParent(element);
            }

            if (parent == null)
            {
                parent = LogicalTreeHelper.GetParent(element);
            }

            return parent;
        }
    }
}
