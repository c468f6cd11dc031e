/*
 * Data item for a button: its caption, extra text and the command run when it is clicked.
 */
using System.Windows.Input;

namespace ObbeNor
{
    public class ButtonItemInfo
    {
        /// <summary>
        /// The parameterless constructor lets XAML or object initializers create items.
        /// </summary>
        public ButtonItemInfo() {}
        public ButtonItemInfo(string aName, string aInfo, ICommand aCommand)
        {
            this.Name = aName;
            this.ExtraInfo = aInfo;
            this.ClickCommand = aCommand;
        }
        public string Name { get; set; }
        public string ExtraInfo { get; set; }
        public ICommand ClickCommand { get; set; }
    }
}
