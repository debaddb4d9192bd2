// Stand-in for Forguncy's plug-in API (GrapeCity.Forguncy.Commands): only the members that TabManager calls.
namespace GrapeCity.Forguncy.Commands
{
    public class Command
    {
    }

    public class CommandDesigner<T> where T : Command
    {
        public T Command { get; set; }

        public virtual ICommandEditor GetCommandEditor()
        {
            return null;
        }
    }

    /// <summary>命令的编辑界面</summary>
    public interface ICommandEditor
    {
        Command Command { get; set; }
        bool Validate();
    }
}
