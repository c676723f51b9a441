#pragma warning disable 1591

public partial class Admin_Ad_YX_AdminAd {

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.Label Label2;

    protected global::System.Web.UI.WebControls.HyperLink start;

    protected global::System.Web.UI.WebControls.HyperLink prev;

    protected global::System.Web.UI.WebControls.HyperLink next;

    protected global::System.Web.UI.WebControls.HyperLink max;

    protected global::System.Web.UI.WebControls.DropDownList iPage;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.Panel Panel3;

    protected global::System.Web.UI.WebControls.Panel Panel4;

    protected global::System.Web.UI.WebControls.Panel Panel5;

    protected global::System.Web.UI.WebControls.Panel Panel6;

    protected global::System.Web.UI.WebControls.Panel Panel7;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton1;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton2;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton3;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton4;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton5;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton6;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton7;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton9;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton12;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton16;

    protected global::System.Web.UI.WebControls.TextBox TextBox1;

    protected global::System.Web.UI.WebControls.TextBox TextBox2;

    protected global::System.Web.UI.WebControls.TextBox TextBox3;

    protected global::System.Web.UI.WebControls.TextBox TextBox4;

    protected global::System.Web.UI.WebControls.TextBox TextBox5;

    protected global::System.Web.UI.WebControls.TextBox TextBox6;

    protected global::System.Web.UI.WebControls.TextBox TextBox7;

    protected global::System.Web.UI.WebControls.TextBox TextBox8;

    protected global::System.Web.UI.WebControls.TextBox TextBox9;

    protected global::System.Web.UI.WebControls.TextBox TextBox10;

    protected global::System.Web.UI.WebControls.TextBox TextBox11;

    protected global::System.Web.UI.WebControls.TextBox TextBox12;

    protected global::System.Web.UI.WebControls.TextBox TextBox13;

    protected global::System.Web.UI.WebControls.TextBox TextBox14;

    protected global::System.Web.UI.WebControls.TextBox TextBox15;

    protected global::System.Web.UI.WebControls.TextBox TextBox16;

    protected global::System.Web.UI.WebControls.TextBox TextBox17;

    protected global::System.Web.UI.WebControls.TextBox TextBox18;

    protected global::System.Web.UI.WebControls.TextBox TextBox19;

    protected global::System.Web.UI.WebControls.TextBox TextBox20;

    protected global::System.Web.UI.WebControls.TextBox TextBox21;

    protected global::System.Web.UI.WebControls.TextBox TextBox22;

    protected global::System.Web.UI.WebControls.TextBox TextBox23;

    protected global::System.Web.UI.WebControls.TextBox TextBox24;

    protected global::System.Web.UI.WebControls.TextBox TextBox25;

    protected global::System.Web.UI.WebControls.TextBox TextBox26;

    protected global::System.Web.UI.WebControls.TextBox TextBox27;

    protected global::System.Web.UI.WebControls.TextBox TextBox28;

    protected global::System.Web.UI.WebControls.TextBox TextBox29;

    protected global::System.Web.UI.WebControls.TextBox TextBox30;

    protected global::System.Web.UI.WebControls.TextBox TextBox31;

    protected global::System.Web.UI.WebControls.TextBox TextBox32;

    protected global::System.Web.UI.WebControls.TextBox TextBox33;

    protected global::System.Web.UI.WebControls.TextBox TextBox34;

    protected global::System.Web.UI.WebControls.TextBox TextBox35;

    protected global::System.Web.UI.WebControls.TextBox TextBox36;

    protected global::System.Web.UI.WebControls.TextBox TextBox37;

    protected global::System.Web.UI.WebControls.TextBox TextBox38;

    protected global::System.Web.UI.HtmlControls.HtmlInputText imgUrl;

    protected global::System.Web.UI.HtmlControls.HtmlInputHidden T1;

    protected global::System.Web.UI.WebControls.TextBox imgUrlx;

    protected global::System.Web.UI.WebControls.TextBox imgUrlx2;

    protected global::System.Web.UI.WebControls.DataGrid dg1;
}

#pragma warning restore 1591
