/*
 * Pairs a passed value's Source with its Target, both untyped objects, as stored on
 * TabOpenCommand.
 */
namespace TabManager.Model
{
    public class PassedValue
    {
        public object Source { get; set; }
        public object Target { get; set; }
    }
}
