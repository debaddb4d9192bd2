// Stand-in for Forguncy's plug-in API (GrapeCity.Forguncy.CellTypes): only the members that TabManager calls.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GrapeCity.Forguncy.CellTypes
{
    public class CellType
    {
        public virtual string GetDisplayString(string str)
        {
            return str;
        }
    }

    public class CellTypeDesigner<T> where T : CellType
    {
        public T CellType { get; set; }

        public virtual FrameworkElement GetDrawingControl(ICellInfo cellInfo, IDrawingHelper drawingHelper)
        {
            return null;
        }
    }

    public interface IStyleTemplateSupport
    {
        string TemplateKey { get; set; }
    }

    [Flags]
    public enum CellStates
    {
        Normal = 1,
        Hover = 2,
        Selected = 4
    }

    [Flags]
    public enum SupportStyles
    {
        Padding = 1,
        FillBackground = 2,
        Foreground = 4,
        FontWeight = 8,
        FontFamily = 16,
        FontStyle = 32,
        FontSize = 64
    }

    public class TemplatePart
    {
        public string Name { get; set; }
        public CellStates SupportStates { get; set; }
        public SupportStyles SupportStyles { get; set; }
    }

    public class PartStyleUnit
    {
        public string Background { get; set; }
        public string Foreground { get; set; }

        /// <summary>style 设置了的值优先，其余取本样式的值</summary>
        public PartStyleUnit CombineStyle(PartStyleUnit style)
        {
            return new PartStyleUnit
            {
                Background = style?.Background ?? Background,
                Foreground = style?.Foreground ?? Foreground
            };
        }
    }

    /// <summary>一个模板部件在各状态下的样式</summary>
    public class TemplatePartStyle
    {
        public PartStyleUnit NormalStyle { get; set; }
        public PartStyleUnit HoverStyle { get; set; }
        public PartStyleUnit SelectedStyle { get; set; }
    }

    public class CellTypeStyleTemplate
    {
        public string Key { get; set; }
        public string Category { get; set; }
        public Dictionary<string, TemplatePartStyle> Styles { get; set; }
    }

    public abstract class CellTypeStyleTemplateSupportAttribute : Attribute
    {
        public abstract double PreviewHeight { get; }
        public abstract double PreviewWidth { get; }
        public abstract List<TemplatePart> TemplateParts { get; }
        public abstract List<CellTypeStyleTemplate> PresetTemplates { get; }
        public abstract string DefaultTemplateKey { get; }
    }

    /// <summary>设计器交给绘制控件的单元格信息</summary>
    public interface ICellInfo
    {
        Dictionary<string, TemplatePartStyle> StyleTemplateInfo { get; }
    }

    /// <summary>设计器的绘制帮助</summary>
    public interface IDrawingHelper
    {
        Border CreateStylePreviewControl(PartStyleUnit style);
        Brush GetBrush(string color);
    }
}
