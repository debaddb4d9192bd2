/*
 * Design-time support for TabCellType: it draws a preview control and reports a build error when
 * the default page name equals the name of the page being designed. URL values are not checked.
 */
using System.Collections.Generic;
using System.Windows;
using GrapeCity.Forguncy.CellTypes;
using GrapeCity.Forguncy.Plugin;
using TabManager.Control;
using TabManager.Properties;

namespace TabManager
{
    internal class TabCellTypeDesigner : CellTypeDesigner<TabCellType>, ICellTypeChecker
    {
        public override FrameworkElement GetDrawingControl(ICellInfo cellInfo, IDrawingHelper drawingHelper)
        {
            return new TabManagerDesignTimePreview(cellInfo, drawingHelper);
        }

        public IEnumerable<ForguncyErrorInfo> CheckCellTypeErrors(IBuilderContext context)
        {
            // Plain string equality, so the comparison is case-sensitive.
            if (!CellType.IsURL && context.PageName == CellType.DefaultPageOrURL)
            {
                yield return new ForguncyErrorInfo()
                {
                    ErrorType = ForguncyErrorType.Error,
                    Message = TabManager.Properties.Resources.TabPlugin_CheckerMessage_DefaultPageShouldNotBeCurrentPage
                };
            }
        }
    }
}
