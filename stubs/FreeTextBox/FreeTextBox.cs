// Replaces the rich-text editor control FreeTextBoxControls.FreeTextBox (assembly FreeTextBox),
// which no package registry here serves, with the one member the admin page YX_EditNews uses:
// Text, the HTML the editor holds. It is a multi-line text box: the HTML is edited as text and
// posted back with the form.
// Markup: <%@ Register Assembly="FreeTextBox" Namespace="FreeTextBoxControls" TagPrefix="FTB" %>
//         <FTB:FreeTextBox ID="FreeTextBox1" runat="server" Width="600px" Height="300px" />
using System.Web.UI.WebControls;

namespace FreeTextBoxControls
{
    /// <summary>The editor: a multi-line text box whose Text is the edited HTML.</summary>
    public class FreeTextBox : TextBox
    {
        public FreeTextBox()
        {
            TextMode = TextBoxMode.MultiLine;
        }
    }
}
