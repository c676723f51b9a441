using System;
using System.Configuration;
using System.Net;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;

namespace DrabeTraEmail
{
	/// <summary>
	/// 发送邮件（System.Net.Mail）。投递方式取 web.config 的 system.net/mailSettings：
	/// 设为 SMTP 网络投递时用调用者给的服务器、帐号、密码；设为拾取文件夹时写进该文件夹。
	/// </summary>
	public class DrabeTramail
	{
		/// <summary>
		/// smtpServer：SMTP 服务器；from：发件地址（也作 SMTP 帐号）；password：SMTP 密码；
		/// to：收件地址（为空时不发）；subject：主题；body：内容（HTML）。
		/// </summary>
		public void sendmail(string smtpServer, string from, string password, string to, string subject, string body)
		{
			if (string.IsNullOrEmpty(to) || to.Trim() == "")
			{
				return;
			}
			string sender = from;
			SmtpSection smtp = ConfigurationManager.GetSection("system.net/mailSettings/smtp") as SmtpSection;
			if (string.IsNullOrEmpty(sender) || sender.IndexOf('@') < 0)
			{
				//发件地址不是邮件地址时用 web.config 中 smtp 的 from
				if (smtp != null && !string.IsNullOrEmpty(smtp.From))
				{
					sender = smtp.From;
				}
			}
			using (MailMessage msg = new MailMessage(sender, to.Trim()))
			{
				msg.Subject = subject ?? "";
				msg.Body = body ?? "";
				msg.IsBodyHtml = true;
				msg.SubjectEncoding = Encoding.UTF8;
				msg.BodyEncoding = Encoding.UTF8;
				SmtpClient client = new SmtpClient();
				//Mono 的 SmtpClient 不从配置取投递方式，这里按配置设拾取文件夹
				if (smtp != null && smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
				{
					client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
					client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
				}
				if (client.DeliveryMethod == SmtpDeliveryMethod.Network && !string.IsNullOrEmpty(smtpServer))
				{
					client.Host = smtpServer;
					client.Credentials = new NetworkCredential(from, password);
				}
				client.Send(msg);
			}
		}
	}
}
