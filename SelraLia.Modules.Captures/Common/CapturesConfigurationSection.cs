/*
 * Holds the screen-capture hotkey and the path of an external program used to edit captures as a
 * settings section that writes itself out as indented JSON and reloads from JSON. Each property
 * setter raises PropertyChanged so bound views refresh. ReadSection deserializes into a temporary
 * instance, copies its values through those setters, and only then raises SectionRead, so
 * listeners see fully loaded values.
 */
using Newtonsoft.Json;
using SelraLia.Core.Common.Settings;
using SelraLia.Core.Model;
using System.ComponentModel;

namespace SelraLia.Modules.Captures.Common
{
    public class CapturesConfigurationSection : IConfigurationSection, ICapturesConfiguration, INotifyPropertyChanged
    {
        private HotKeyInfo _capturesHotkey = new HotKeyInfo();
        private string _editApplicationPath;

        public HotKeyInfo CapturesHotkey
        {
            get { return _capturesHotkey; }
            set { _capturesHotkey = value; raisePropertyChanged("CapturesHotkey"); }
        }


        public string EditApplicationPath { 
            get { return _editApplicationPath; }
            set { _editApplicationPath = value; raisePropertyChanged("EditApplicationPath"); }
        }

        [JsonProperty(Order = 1)]
        public string SectionName { get { return "CapturesSection"; } }

        public string SerializeSection()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public void ReadSection(string data)
        {
            CapturesConfigurationSection temp = Newtonsoft.Json.JsonConvert.DeserializeObject<CapturesConfigurationSection>(data);

            // JSON that lacks the hotkey or holds null for it yields null here, so an empty
            // HotKeyInfo is put in its place and the property is not null after a read.
            this.CapturesHotkey = temp.CapturesHotkey ?? new HotKeyInfo();
            this.EditApplicationPath = temp.EditApplicationPath;

            // Raised after both properties are assigned, once per call.
            if (SectionRead != null)
                SectionRead(this, new System.EventArgs());
        }

        public event SectionReadEventHandler SectionRead;

        private void raisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
