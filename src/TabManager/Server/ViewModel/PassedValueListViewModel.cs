/*
 * Editor row for one passed value, wrapping Source and Target in bindable FormularPropertyBase
 * holders.
 */
using System;

namespace TabManager.ViewModel
{
    public class PassedValueListViewModel : ICloneable
    {
        public PassedValueListViewModel(object source, object target)
        {
            Source = new FormularPropertyBase() { Value = source };
            Target = new FormularPropertyBase() { Value = target};
        }

        public FormularPropertyBase Source { get; set; }
        public FormularPropertyBase Target { get; set; }


        public object Clone()
        {
            // The clone gets new holders that share the same Value objects; TabViewModel uses it
            // when moving rows.
            return new PassedValueListViewModel(Source.Value, Target.Value);
        }
    }
}
