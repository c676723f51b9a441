#pragma warning disable 1591

public partial class VipUser_law_list {

    protected global::System.Web.UI.WebControls.HiddenField Hid_proid;

    protected global::System.Web.UI.WebControls.HiddenField Hidd_type;

    protected global::System.Web.UI.WebControls.Panel paf;

    protected global::System.Web.UI.WebControls.Panel pas;

    protected global::System.Web.UI.WebControls.Panel pet;

    protected global::System.Web.UI.WebControls.Panel tsneir;

    protected global::System.Web.UI.WebControls.Panel shit;

    protected global::System.Web.UI.WebControls.Panel ts;

    protected global::System.Web.UI.WebControls.Panel jb;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.Panel Panel3;

    protected global::System.Web.UI.WebControls.Panel Panel4;

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.TextBox Textname;

    protected global::System.Web.UI.WebControls.TextBox text;

    protected global::System.Web.UI.WebControls.DataGrid dg1;

    protected global::System.Web.UI.WebControls.DataGrid dg2;

    protected global::System.Web.UI.WebControls.DataGrid dg3;

    protected global::System.Web.UI.WebControls.DataGrid dg4;

    protected global::System.Web.UI.WebControls.Label tsz1;

    protected global::System.Web.UI.WebControls.Label tsz2;

    protected global::System.Web.UI.WebControls.HyperLink tszstart;

    protected global::System.Web.UI.WebControls.HyperLink tszprev;

    protected global::System.Web.UI.WebControls.HyperLink tsznext;

    protected global::System.Web.UI.WebControls.HyperLink tszmax;

    protected global::System.Web.UI.WebControls.DropDownList tsziPage;

    protected global::System.Web.UI.WebControls.Label tss1;

    protected global::System.Web.UI.WebControls.Label tss2;

    protected global::System.Web.UI.WebControls.HyperLink tssstart;

    protected global::System.Web.UI.WebControls.HyperLink tssprev;

    protected global::System.Web.UI.WebControls.HyperLink tssnext;

    protected global::System.Web.UI.WebControls.HyperLink tssmax;

    protected global::System.Web.UI.WebControls.DropDownList tssiPage;

    protected global::System.Web.UI.WebControls.Label jbz1;

    protected global::System.Web.UI.WebControls.Label jbz2;

    protected global::System.Web.UI.WebControls.HyperLink jbzstart;

    protected global::System.Web.UI.WebControls.HyperLink jbzprev;

    protected global::System.Web.UI.WebControls.HyperLink jbznext;

    protected global::System.Web.UI.WebControls.HyperLink jbzmax;

    protected global::System.Web.UI.WebControls.DropDownList jbziPage;

    protected global::System.Web.UI.WebControls.Label jbs1;

    protected global::System.Web.UI.WebControls.Label jbs2;

    protected global::System.Web.UI.WebControls.HyperLink jbsstart;

    protected global::System.Web.UI.WebControls.HyperLink jbsprev;

    protected global::System.Web.UI.WebControls.HyperLink jbsnext;

    protected global::System.Web.UI.WebControls.HyperLink jbsmax;

    protected global::System.Web.UI.WebControls.DropDownList jbsiPage;
}

#pragma warning restore 1591
