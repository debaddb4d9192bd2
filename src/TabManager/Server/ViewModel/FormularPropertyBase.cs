/*
 * Bindable holder for one untyped value; it raises PropertyChanged when the value is replaced.
 */
using CommonUtilities;

namespace TabManager.ViewModel
{
    public class FormularPropertyBase : PropertyChangedObjectBase
    {
        private object _value;

        public object Value
        {
            get { return _value; }
            set
            {
                // Reference comparison on object, so two separately boxed 5s count as a change.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged(nameof(Value));
                }

            }
        }
    }
}
