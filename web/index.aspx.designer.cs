#pragma warning disable 1591

public partial class index {

    protected global::System.Web.UI.WebControls.Button Button1;
}
