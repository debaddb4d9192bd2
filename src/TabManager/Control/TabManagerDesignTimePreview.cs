/*
 * Builds the designer preview of the tab cell: one box shows a selected tab and one a normal tab,
 * each styled from the cell's TabItem template. The selected tab's background is exposed as a
 * brush for the XAML to bind to.
 */
using GrapeCity.Forguncy.CellTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TabManager.Control
{
    public partial class TabManagerDesignTimePreview : UserControl
    {
        public TabManagerDesignTimePreview(ICellInfo cellInfo, IDrawingHelper drawingHelper)
        {
            InitializeComponent();

            PartStyleUnit commonStyle = null;
            PartStyleUnit normalStyle = null;
            if (cellInfo.StyleTemplateInfo != null && cellInfo.StyleTemplateInfo.ContainsKey("TabItem"))
            {
                normalStyle = cellInfo.StyleTemplateInfo["TabItem"].NormalStyle;
                var selectStyle = cellInfo.StyleTemplateInfo["TabItem"].SelectedStyle;
                // The selected style is layered over the normal one, so the active preview keeps
                // the normal settings that the selected state leaves unset; without a TabItem
                // template both styles stay null and are passed to the helper as null.
                commonStyle = normalStyle.CombineStyle(selectStyle);
            }

            var activeTabPreview = drawingHelper.CreateStylePreviewControl(commonStyle);
            var normalTabPreview = drawingHelper.CreateStylePreviewControl(normalStyle);

            activeTabPreview.Child = CreateText(" " + Properties.Resources.TabPlugin_Tab + "1  ");
            normalTabPreview.Child = CreateText(" " + Properties.Resources.TabPlugin_Tab + "2  ");

            tabContainer1.Child = activeTabPreview;
            tabContainer2.Child = normalTabPreview;

            BackgroundColorActive = drawingHelper.GetBrush(commonStyle?.Background);

            // Pointing DataContext at the control itself lets the XAML bind to
            // BackgroundColorActive, which is already set by this point.
            DataContext = this;
        }

        private TextBlock CreateText(string text)
        {
            return new TextBlock()
            {
                Text = text,
                Margin = new Thickness(20, 0, 20, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
        }

        public Brush BackgroundColorActive { get;  set; }
    }
}
