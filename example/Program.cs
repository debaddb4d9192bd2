// The example program does the Forguncy designer's part: it loads the TabManager plug-in's classes on a page file
// and uses each of them as the designer would (toolbox, checks, references, search, rename).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using GrapeCity.Forguncy.CellTypes;
using GrapeCity.Forguncy.Plugin;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ServerDesignerCommon.Common;

namespace TabManager.Example
{
    /// <summary>公式：设计器创建的对象，保存公式文本</summary>
    public class Formula : IFormulaReferObject
    {
        public string Text { get; set; }

        /// <summary>
        /// Formula text goes in and out of JSON through Text, and ToString returns it, so Main
        /// prints a formula by its text; a formula with no Text prints as empty.
        /// </summary>
        public override string ToString() => Text;
    }

    /// <summary>页面文件：正在编辑的页面名及其上的插件对象；也是设计器交给检查器的上下文</summary>
    public class Page : IBuilderCommandContext
    {
        /// <summary>
        /// Name of the page being edited; checkers compare targets against it through
        /// IBuilderContext, and LocationOf starts every location path with it.
        /// </summary>
        public string PageName { get; set; }
        /// <summary>
        /// Plug-in objects read from the page file's JSON; each element needs a $type that
        /// PageBinder accepts, and the list order sets the numbers that LocationOf prints.
        /// </summary>
        public List<object> Objects { get; set; }

        /// <summary>
        /// Builds an object's root location from the page name, its 1-based position and its
        /// ToString text; for example, a TabOpenCommand that is the second object on page Home
        /// gives Home &gt; #2 打开选项卡. IndexOf returns the first match, so an object listed twice
        /// gets the number of its first entry, and one not in the list gets #0.
        /// </summary>
        public LocationIndicator LocationOf(object obj) => new LocationIndicator(PageName + " > #" + (Objects.IndexOf(obj) + 1) + " " + obj);
    }

    /// <summary>页面文件只能创建插件的单元格类型、命令和公式，不能创建别的类型</summary>
    public class PageBinder : DefaultSerializationBinder
    {
        /// <summary>
        /// The allow list of the only types a page file may create; a new plug-in class must be
        /// added here before a page file can hold it.
        /// </summary>
        private static readonly Type[] PageTypes = { typeof(TabCellType), typeof(TabOpenCommand), typeof(Formula) };

        /// <summary>
        /// Json.NET calls this for each $type value, split into type name and assembly name; for
        /// "TabManager.TabOpenCommand, TabManager" it returns typeof(TabOpenCommand). Both the full
        /// type name and the simple assembly name must match, so a right name from another assembly
        /// is refused too, and any refusal throws JsonSerializationException, which ends
        /// deserialization and leaves Main by exception.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            return PageTypes.FirstOrDefault(t => t.FullName == typeName && t.Assembly.GetName().Name == assemblyName)
                ?? throw new JsonSerializationException("type not allowed in a page file: " + typeName + ", " + assemblyName);
        }
    }

    public static class Program
    {
        /// <summary>
        /// Returns 1 when the page path is missing and 0 after printing; a refused or malformed
        /// page file raises out of Main instead of returning a code. The optional find or rename
        /// mode runs after the per-object report.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: TabManager.Example.exe PAGE.json [find TEXT | rename OLD NEW]");
                return 1;
            }

            // TypeNameHandling.Auto reads $type where the declared type does not fix the class,
            // here each element of Objects, and every such name passes through PageBinder.
            var page = JsonConvert.DeserializeObject<Page>(File.ReadAllText(args[0]),
                new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto, SerializationBinder = new PageBinder() });

            // The toolbox listing depends only on the two plug-in classes, not on the page file.
            ListToolbox(typeof(TabCellType), typeof(TabOpenCommand));
            // For each object it prints its location line, the designer's check, its page
            // references and then any formulas, in that order.
            foreach (var obj in page.Objects)
            {
                Console.WriteLine();
                Console.WriteLine(page.LocationOf(obj) + ":");
                Check(page, obj);
                PrintPageReferences(page, obj);
                if (obj is IReferenceFormula formulas)
                {
                    foreach (var formula in formulas.GetFormulaReferObjects(page.LocationOf(obj)))
                    {
                        Console.WriteLine("  formula " + formula.Object + " at " + formula.Location);
                    }
                }
            }

            // find needs a third argument; with fewer, neither branch runs and only the report is
            // printed.
            if (args.Length > 2 && args[1] == "find")
            {
                Console.WriteLine();
                Console.WriteLine("find " + args[2] + ":");
                foreach (var searchable in page.Objects.OfType<IPropertySearchable>())
                {
                    // Contains is an ordinal, case-sensitive match, and items with a null Value
                    // are skipped before it is called.
                    foreach (var item in searchable.EnumSearchableProperty(page.LocationOf(searchable)).Where(i => i.Value != null && i.Value.Contains(args[2])))
                    {
                        Console.WriteLine("  " + item.Value + " at " + item.Location);
                    }
                }
            }
            else if (args.Length > 3 && args[1] == "rename")
            {
                Console.WriteLine();
                Console.WriteLine("rename page " + args[2] + " to " + args[3] + ":");
                // Renames in memory only: each page-referencing object replaces the old page name,
                // then its references are printed again to show the result; the page file is not
                // written back.
                foreach (var obj in page.Objects.OfType<IReferencePage>())
                {
                    obj.RenamePageName(args[2], args[3]);
                    PrintPageReferences(page, obj);
                }
            }

            return 0;
        }

        // 工具箱：名称、分类、图标、设计器类，以及单元格的属性和样式模板
        private static void ListToolbox(params Type[] types)
        {
            // Each type needs a public parameterless constructor and Category, Icon and Designer
            // attributes; the instance's ToString gives the toolbox name.
            foreach (var type in types)
            {
                var instance = Activator.CreateInstance(type);
                Console.WriteLine(instance + " [" + TypeDescriptor.GetAttributes(type).OfType<CategoryAttribute>().First().Category + "]");
                Console.WriteLine("  icon: " + type.GetCustomAttribute<IconAttribute>().IconPath);
                Console.WriteLine("  designer: " + type.GetCustomAttribute<DesignerAttribute>().DesignerTypeName);
                // Commands end here; only cell types have a property list and style templates.
                if (!(instance is CellType cellType))
                {
                    continue;
                }

                // BrowsableAttribute.Yes drops properties marked Browsable(false), matching what
                // the property grid shows; DisplayName and Description come from the properties'
                // attributes.
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(type, new System.Attribute[] { BrowsableAttribute.Yes }))
                {
                    Console.WriteLine("  property " + property.Name + ": " + property.DisplayName + (string.IsNullOrEmpty(property.Description) ? "" : " (" + property.Description + ")"));
                }

                // GetCustomAttribute with the abstract base type finds the plug-in's derived
                // attribute, whose members supply the parts, the preset templates and the default
                // key.
                var styleTemplates = type.GetCustomAttribute<CellTypeStyleTemplateSupportAttribute>();
                foreach (var part in styleTemplates.TemplateParts)
                {
                    Console.WriteLine("  template part " + part.Name + ": " + part.SupportStates);
                }

                foreach (var template in styleTemplates.PresetTemplates)
                {
                    // A template's Category is a key that the cell type's GetDisplayString turns
                    // into the text the designer shows.
                    Console.WriteLine("  template " + template.Key + ": " + cellType.GetDisplayString(template.Category));
                }

                Console.WriteLine("  default template: " + styleTemplates.DefaultTemplateKey);
            }
        }

        // 检查：按 [Designer] 创建设计器，交给它对象，再以当前页面运行其检查器
        private static void Check(Page page, object obj)
        {
            try
            {
                // Type.GetType with throwOnError true raises TypeLoadException when the designer
                // class cannot be loaded, and the catch below turns that into a note instead of
                // stopping the run.
                var designerType = Type.GetType(obj.GetType().GetCustomAttribute<DesignerAttribute>().DesignerTypeName, true);
                var designer = Activator.CreateInstance(designerType);
                // The designer holds its object in a property named CellType for cell types and
                // Command for commands, matching CellTypeDesigner<T> and CommandDesigner<T>.
                designerType.GetProperty(obj is CellType ? "CellType" : "Command").SetValue(designer, obj);
                // A designer must implement one of the two checker interfaces; Page serves as both
                // contexts. ToList runs the checker once inside the try, so the errors can be
                // printed and counted without running it twice.
                var errors = (designer is ICellTypeChecker cellTypeChecker
                    ? cellTypeChecker.CheckCellTypeErrors(page)
                    : ((ICommandChecker)designer).CheckCommandErrors(page)).ToList();
                foreach (var error in errors)
                {
                    Console.WriteLine("  " + error.ErrorType + ": " + error.Message);
                }

                if (!errors.Any())
                {
                    Console.WriteLine("  check: no errors");
                }
            }
            catch (TypeLoadException e)
            {
                Console.WriteLine("  check not run: this runtime cannot load the designer class, which names WPF types (" + e.Message + ")");
            }
        }

        /// <summary>
        /// Used by both the per-object report and the rename mode; each reference location extends
        /// the object's LocationOf path.
        /// </summary>
        private static void PrintPageReferences(Page page, object obj)
        {
            if (obj is IReferencePage pages)
            {
                foreach (var pageName in pages.GetPageNames(page.LocationOf(obj)))
                {
                    Console.WriteLine("  page reference " + pageName.Object + " at " + pageName.Location);
                }
            }
        }
    }
}
