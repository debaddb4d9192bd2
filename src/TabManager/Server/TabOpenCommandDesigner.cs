/*
 * Design-time support for TabOpenCommand: it supplies TabOpenCommandEditor and validates the
 * command before build. Page mode needs a non-blank page name that differs from the page being
 * designed. URL mode needs a non-blank URL.
 */
using System.Collections.Generic;
using System.Windows;
using GrapeCity.Forguncy.Commands;
using GrapeCity.Forguncy.Plugin;
using TabManager.Control;
using TabManager.Properties;

namespace TabManager
{
    internal class TabOpenCommandDesigner : CommandDesigner<TabOpenCommand>, ICommandChecker
    {
        public override ICommandEditor GetCommandEditor()
        {
            return new TabOpenCommandEditor(Command);
        }

        /// <summary>
        /// Uses ToString of the stored value, so a formula object is checked by its string form;
        /// the result is null when the property is unset.
        /// </summary>
        string PageNameStr => Command.PageName?.ToString();
        string UrlStr => Command.Url?.ToString();

        public IEnumerable<ForguncyErrorInfo> CheckCommandErrors(IBuilderCommandContext context)
        {

            if (Command.IsSelectPage)
            {
                if (string.IsNullOrWhiteSpace(PageNameStr))
                {
                    yield return new ForguncyErrorInfo()
                    {
                        Message = TabManager.Properties.Resources.TabOpenCommand_CheckerMessage_PageNameCannotBeEmpty,
                        ErrorType = ForguncyErrorType.Error
                    };
                }
                else
                {
                    // Reached only for a non-blank name, so a blank name yields the empty-name
                    // error alone. For example, PageName "Home" while designing page "Home" yields
                    // the current-page error.
                    if (context.PageName == PageNameStr)
                    {
                        yield return new ForguncyErrorInfo()
                        {
                            Message = TabManager.Properties.Resources.TabOpenCommand_CheckerMessage_ShouldNotOpenCurrentPage,
                            ErrorType = ForguncyErrorType.Error
                        };
                    }
                }
            }

            // Exactly one of the two mode checks runs.
            if (!Command.IsSelectPage)
            {
                if (string.IsNullOrWhiteSpace(UrlStr))
                {
                    yield return new ForguncyErrorInfo()
                    {
                        Message = TabManager.Properties.Resources.TabOpenCommand_CheckerMessage_UrlShouldNotBeEmpty,
                        ErrorType = ForguncyErrorType.Error
                    };
                }
            }
        }
    }
}
