/*
 * Checks that load_resources fills a form's title, control texts and combo-box items from its
 * embedded resources, and leaves another form's title alone.
 */
using ldr;
using Xunit;

namespace EXIFDateChanger.Tests
{
    public class ResourceLoaderTests
    {
        [Fact]
        public void LoadResourcesAppliesTheFormsEmbeddedResources()
        {
            using (ResourceForm form = new ResourceForm())
            using (PlainForm plain = new PlainForm { Text = "kept" })
            {
                ResourceLoader.load_resources(form);
                ResourceLoader.load_resources(plain);

                Assert.Equal("Form from resources", form.Text);
                Assert.Equal("OK from resources", form.okButton.Text);
                Assert.Equal(new object[] { "First", "Second" }, new object[] { form.choiceBox.Items[0], form.choiceBox.Items[1] });
                // The title was set to "kept" beforehand, so any overwrite by load_resources would
                // show here.
                Assert.Equal("kept", plain.Text);
            }
        }
    }
}
