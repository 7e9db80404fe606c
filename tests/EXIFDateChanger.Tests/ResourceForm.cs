using System.Windows.Forms;

namespace EXIFDateChanger.Tests
{
    /// <summary>
    /// A form whose ResourceForm.resx is embedded under its full name, for ResourceLoaderTests.
    /// </summary>
    public class ResourceForm : Form
    {
        public readonly Button okButton = new Button { Text = "button" };
        public readonly ComboBox choiceBox = new ComboBox();

        public ResourceForm()
        {
            Text = "form";
            choiceBox.Items.AddRange(new object[] { "one", "two" });
            Controls.Add(okButton);
            Controls.Add(choiceBox);
        }
    }

    public class PlainForm : Form
    {
    }
}
