/*
 * Sets up the tab cell's style template support: one styleable part, TabItem, with normal, hover
 * and selected states and seven style properties. It also supplies preset templates read from a
 * script file shipped beside the assembly. The constructor builds the part list first and then
 * loads the presets, which MakePresetStyleTemplates parses once per instance and caches in a
 * field. The default template key and the theme colour names come from TabManagerDefaultStyle in
 * the second namespace.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GrapeCity.Forguncy.CellTypes;
using Newtonsoft.Json;

namespace TabManager.Attribute
{
    public class TabCellTypeStyleTemplateSupportAttribute : CellTypeStyleTemplateSupportAttribute
    {
        private List<CellTypeStyleTemplate> _preDefineStyles;

        public TabCellTypeStyleTemplateSupportAttribute()
        {
            var supportStyles = SupportStyles.Padding | SupportStyles.FillBackground | SupportStyles.Foreground |
                                SupportStyles.FontWeight | SupportStyles.FontFamily | SupportStyles.FontStyle |
                                SupportStyles.FontSize;

            TemplateParts = new List<TemplatePart>()
            {
                new TemplatePart
                {
                    Name = "TabItem",
                    SupportStates = CellStates.Normal | CellStates.Hover | CellStates.Selected,
                    SupportStyles = supportStyles
                }
            };

            PresetTemplates = MakePresetStyleTemplates();
        }

        public override double PreviewHeight => 100;
        public override double PreviewWidth => 200;

        public override List<TemplatePart> TemplateParts { get; }

        public override List<CellTypeStyleTemplate> PresetTemplates { get; }

        public override string DefaultTemplateKey => TabManagerDefaultStyle.StyleKey;

        private List<CellTypeStyleTemplate> MakePresetStyleTemplates()
        {
            if (_preDefineStyles == null)
            {
                var jsFullPath = Path.GetFullPath(
                    Path.Combine(
                        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Resources",
                        "StyleTemplate", "TabManager.js"));
                var jsonStr = File.ReadAllText(jsFullPath);

                // The file ends its array with "];", and only the semicolon at the last such spot
                // is cut, so "[...];\n" becomes "[...]\n", which parses as plain JSON; with no
                // "];" at all, or one at index 0, the text is parsed as read.
                var index = jsonStr.LastIndexOf("];");
                if (index > 0)
                {
                    jsonStr = jsonStr.Substring(0, index + 1) + jsonStr.Substring(index + 2, jsonStr.Length - index - 2);
                }

                _preDefineStyles = FromJsonString<List<CellTypeStyleTemplate>>(jsonStr);
            }

            return _preDefineStyles;
        }

        /// <summary>
        /// Null input returns default(T); TypeNameHandling.Auto lets "$type" entries in the JSON
        /// choose concrete types for polymorphic members, and dates are read as local time.
        /// </summary>
        public static T FromJsonString<T>(string str)
        {
            if (str == null)
            {
                return default(T);
            }

            return JsonConvert.DeserializeObject<T>(str, new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.Auto,
                DateTimeZoneHandling = DateTimeZoneHandling.Local
            });
        }
    }
}

namespace TabManager
{
    internal static class TabManagerDefaultStyle
    {
        public const string TabForeColor = "Text 2";
        public const string TabForeColorHover = "Text2 25";
        public const string TabForeColorActive = "Text2 -80";
        public const string TabBackColor = "Background 2";
        public const string TabBackColorHover = "Background 2 10";
        public const string TabBackColorActive = "Background 2 75";
        public const string StyleKey = "_RS_Dark_ThemeStyle2";
    }
}
