namespace SolsaLio.InterfaseHtml
{
	/// <summary>
	/// 模板标签替换接口：页面取出模板后依次调用这些方法替换标签
	/// </summary>
	public interface IHtmlTag
	{
		/// <summary>用户自定义标签（模块 YX_ModCms、标签 YX_CMS）</summary>
		string GetUserTag(string html);
		/// <summary>动态标签 {#名称*参数1,参数2,...#}</summary>
		string ReplaceHtmlTag(string html);
		/// <summary>系统静态标签 {$Hope_Title$}、{$Hope_SitUrl$}</summary>
		string GetStaticTag(string html);
		/// <summary>当前模板方案的皮肤目录，填入 {$Hope_Skin$}</summary>
		string SitSkinName();
		/// <summary>当前选中的模板方案编号（YX_Template.YX_ID）</summary>
		int TemplateID();
	}
}
