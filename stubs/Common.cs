// Stand-in for Forguncy's plug-in API (ServerDesignerCommon.Common, CommonUtilities): only the members that TabManager calls.
using System.ComponentModel;

namespace ServerDesignerCommon.Common
{
    /// <summary>对象在工程中的位置，如 "页面1 > 打开选项卡 > 打开页面"</summary>
    public class LocationIndicator
    {
        private readonly string _path;

        public LocationIndicator(string path)
        {
            _path = path;
        }

        public LocationIndicator AppendProperty(string propertyName)
        {
            return new LocationIndicator(_path + " > " + propertyName);
        }

        public override string ToString()
        {
            return _path;
        }
    }

    public class LocatedObject<T>
    {
        public LocatedObject(T obj, LocationIndicator location)
        {
            Object = obj;
            Location = location;
        }

        public T Object { get; }
        public LocationIndicator Location { get; }
    }

    public class FindResultItem
    {
        public LocationIndicator Location { get; set; }
        public string Value { get; set; }
    }
}

namespace CommonUtilities
{
    public class PropertyChangedObjectBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
