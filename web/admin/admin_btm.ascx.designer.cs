public partial class Admin_Admin_Btm {
    
    /// <summary>
    /// Lab_time 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Lab_time;
}
