using System.ComponentModel;

namespace LorlaDor
{
    /// <summary>
    /// The base of StateModel and OptionsModel: properties set by name raise PropertyChanged, so that
    /// bindings follow them.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void Set(string name, object value)
        {
            GetType().GetProperty(name).SetValue(this, value);
            Notify(name);
        }

        public void Notify(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
