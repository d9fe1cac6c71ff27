/*
 * Keeps mail settings in app.ini under the start path as Base64-encoded JSON and sends an HTML
 * notice about a written card. Init loads the file into the shared _EmailConfig, and Save writes a
 * new file and then reloads it through Init. Write_SendEmail fills the {Ten_Phong} placeholder and
 * hands the texts to Send, which returns an empty string on success or the error text on failure.
 */
using System;
using System.Text;
using System.Configuration;
using System.Net;
using System.Net.Mail;
using System.Web.Script.Serialization;
using System.IO;

namespace ConnectLock
{
    public class SendEmail
    {
        private static string _Path = Common.GetStartPath() + @"\app.ini";
        public static Email _EmailConfig = new Email();

        /// <summary>
        /// A missing file, bad Base64 or JSON, or a null deserialized object throws inside the try,
        /// so the method returns false and _EmailConfig keeps its previous value.
        /// </summary>
        public static bool Init()
        {
            try
            {
                string jsonFromFile = File.ReadAllText(_Path);
                jsonFromFile = Common.Base64Decode(jsonFromFile);

                var json = new JavaScriptSerializer();
                var auth = json.Deserialize<Email>(jsonFromFile);
                _EmailConfig = new Email()
                {
                    FromMail = auth.FromMail,
                    Password = auth.Password,
                    ToMail = auth.ToMail,
                    WriteCard_Body = auth.WriteCard_Body,
                    WriteCard_Subject = auth.WriteCard_Subject,
                    WriteCard_SendEmail = auth.WriteCard_SendEmail
                };
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// The value returned by the reload is ignored, so true only means the file was written.
        /// </summary>
        public static bool Save(string fromMail, string password, string toMail, string writeSubject, string writeBody, bool writeSendEmail)
        {
            try
            {
                var json = new JavaScriptSerializer();
                string jsonCode = json.Serialize(new Email()
                {
                    FromMail = fromMail,
                    ToMail = toMail,
                    Password = password,
                    WriteCard_Body = writeBody,
                    WriteCard_Subject = writeSubject,
                    WriteCard_SendEmail = writeSendEmail
                });
                jsonCode = Common.Base64Encode(jsonCode);

                File.WriteAllText(_Path, jsonCode);

                Init();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string Write_SendEmail(string tenPhong)
        {
            // The subject text is used twice, as the sender display name and as the subject; a
            // null subject or body throws here.
            string head = _EmailConfig.WriteCard_Subject.Replace("{Ten_Phong}", tenPhong);
            string subject = _EmailConfig.WriteCard_Subject.Replace("{Ten_Phong}", tenPhong);
            String body = _EmailConfig.WriteCard_Body.Replace("{Ten_Phong}", tenPhong);

            return Send(head, subject, body);
        }

        private static string Send(string head, string subject, string body)
        {
            MailMessage mail = new MailMessage();

            // A malformed or null address throws here, before the try, so it reaches the caller as
            // an exception rather than as returned text.
            mail.To.Add(_EmailConfig.ToMail);
            mail.From = new MailAddress(_EmailConfig.FromMail, head, System.Text.Encoding.UTF8);
            mail.Subject = subject;
            mail.SubjectEncoding = System.Text.Encoding.UTF8;
            mail.Body = body;
            mail.BodyEncoding = System.Text.Encoding.UTF8;
            mail.IsBodyHtml = true;
            mail.Priority = MailPriority.High;

            // Port falls back to 587 and host to smtp.gmail.com when the appSettings keys are
            // absent; a non-numeric port throws outside the try.
            SmtpClient smtpClient = new SmtpClient();
            smtpClient.Credentials = new System.Net.NetworkCredential(_EmailConfig.FromMail, _EmailConfig.Password);
            // The calling program's appSettings may point the mail at another server.
            smtpClient.Port = int.Parse(ConfigurationManager.AppSettings["SmtpPort"] ?? "587");
            smtpClient.Host = ConfigurationManager.AppSettings["SmtpHost"] ?? "smtp.gmail.com";
            smtpClient.EnableSsl = true;
            try
            {
                smtpClient.Send(mail);
                return string.Empty;
            }
            catch (Exception e)
            {
                Exception ex2 = e;
                string errorMessage = string.Empty;
                // Walks the inner-exception chain and joins the full text of each exception into
                // the returned string.
                while (ex2 != null)
                {
                    errorMessage += ex2.ToString();
                    ex2 = ex2.InnerException;
                }
                return errorMessage;
            }
            finally
            {
                // Both objects are disposed whether sending worked or not.
                smtpClient.Dispose();
                mail.Dispose();
            }
        }
    }

    /// <summary>
    /// Settings shape that Save serializes to JSON and Init reads back from app.ini.
    /// </summary>
    [Serializable]
    public class Email
    {
        public string FromMail { get; set; }
        public string ToMail { get; set; }
        public string Password { get; set; }
        public string WriteCard_Subject { get; set; }
        public string WriteCard_Body { get; set; }
        public bool WriteCard_SendEmail { get; set; }       
    }
}
