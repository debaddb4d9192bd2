// Stand-in for Forguncy's plug-in API (GrapeCity.Forguncy.Plugin): only the members that TabManager calls.
using System;
using System.Collections.Generic;
using ServerDesignerCommon.Common;

namespace GrapeCity.Forguncy.Plugin
{
    public class IconAttribute : Attribute
    {
        public IconAttribute(string iconPath)
        {
            IconPath = iconPath;
        }

        public string IconPath { get; }
    }

    public enum PageScope
    {
        Page
    }

    public enum ListViewScope
    {
        None
    }

    public class SupportUsingScopeAttribute : Attribute
    {
        public SupportUsingScopeAttribute(PageScope pageScope, ListViewScope listViewScope)
        {
        }
    }

    public enum ForguncyErrorType
    {
        Error
    }

    public class ForguncyErrorInfo
    {
        public ForguncyErrorType ErrorType { get; set; }
        public string Message { get; set; }
    }

    /// <summary>设计器交给检查器的上下文</summary>
    public interface IBuilderContext
    {
        string PageName { get; }
    }

    public interface IBuilderCommandContext : IBuilderContext
    {
    }

    public interface ICellTypeChecker
    {
        IEnumerable<ForguncyErrorInfo> CheckCellTypeErrors(IBuilderContext context);
    }

    public interface ICommandChecker
    {
        IEnumerable<ForguncyErrorInfo> CheckCommandErrors(IBuilderCommandContext context);
    }

    /// <summary>公式，由设计器创建</summary>
    public interface IFormulaReferObject
    {
    }

    public interface IReferencePage
    {
        IEnumerable<LocatedObject<string>> GetPageNames(LocationIndicator location);
        void RenamePageName(string oldName, string newName);
    }

    public interface IReferenceFormula
    {
        IEnumerable<LocatedObject<object>> GetFormulaReferObjects(LocationIndicator location);
    }

    public interface IPropertySearchable
    {
        IEnumerable<FindResultItem> EnumSearchableProperty(LocationIndicator location);
    }
}
