/*
 * Holds one menu entry's section, title, detail text and command with its parameter, each setter
 * writing through the base model's SetField.
 */
using DLToolkit.PageFactory;

using System.Windows.Input;
using Xamarin.Forms;

namespace FFImageLoading.Forms.Sample.Models
{
    public class MenuItem : BaseModel
    {
        string section;
        public string Section { get { return section; } set { SetField(ref section, value); } }
        string title;
        public string Title { get { return title; } set { SetField(ref title, value); } }
        string detail;
        public string Detail { get { return detail; } set { SetField(ref detail, value); } }

        /// <summary>
        /// HomePageModel sets Command on every item it builds but never CommandParameter or Detail,
        /// so those stay null there.
        /// </summary>
        ICommand command;
        public ICommand Command { get { return command; } set { SetField(ref command, value); } }

        object commandParameter;
        public object CommandParameter { get { return commandParameter; } set { SetField(ref commandParameter, value); } }
    }
}
