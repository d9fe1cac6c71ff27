/*
 * Checks that SendEmail's settings survive a save and a reload through app.ini in the program
 * folder, and that unreadable settings make Init fail. It also checks that a notice goes out
 * through a local SMTP server, with the room filled in for {Ten_Phong}.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using ConnectLock;
using Xunit;

namespace Tests
{
    public class SendEmailTests
    {
        private static readonly string AppIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");

        [Fact]
        public void Save_ThenInit_BringsTheSettingsBack()
        {
            Assert.True(SendEmail.Save("desk@hotel.test", "secret", "boss@hotel.test", "Phòng {Ten_Phong}", "Thẻ {Ten_Phong}", true));
            // Replacing the settings object makes Init read every value back from the file,
            // instead of finding the values still in memory.
            SendEmail._EmailConfig = new Email();

            Assert.True(SendEmail.Init());

            Assert.Equal("desk@hotel.test", SendEmail._EmailConfig.FromMail);
            Assert.Equal("secret", SendEmail._EmailConfig.Password);
            Assert.Equal("boss@hotel.test", SendEmail._EmailConfig.ToMail);
            Assert.Equal("Phòng {Ten_Phong}", SendEmail._EmailConfig.WriteCard_Subject);
            Assert.Equal("Thẻ {Ten_Phong}", SendEmail._EmailConfig.WriteCard_Body);
            Assert.True(SendEmail._EmailConfig.WriteCard_SendEmail);
        }

        [Fact]
        public void Init_MissingOrDamagedFileGivesFalse()
        {
            // Text that is not Base64, Base64 of broken JSON, and a missing file each make Init
            // return false rather than throw.
            File.WriteAllText(AppIni, "not base64 at all!");
            Assert.False(SendEmail.Init());

            File.WriteAllText(AppIni, Common.Base64Encode("{ not json"));
            Assert.False(SendEmail.Init());

            File.Delete(AppIni);
            Assert.False(SendEmail.Init());
        }

        [Fact]
        public void Write_SendEmail_DeliversTheNoticeAfterLogin_WrongPasswordGivesError()
        {
            string outdir = Path.Combine(Path.GetTempPath(), "smtp-" + Guid.NewGuid().ToString("N"));
            // The server script takes its port from the SmtpPort app setting, accepts only the
            // given login, and writes each message it accepts as a numbered file in outdir.
            var server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "smtp_server.py --port " + ConfigurationManager.AppSettings["SmtpPort"] +
                " --user desk@hotel.test --password secret --outdir " + outdir)
            { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // Reading the server's first output line waits until it is listening, before
                // anything is sent.
                Assert.StartsWith("ready", server.StandardOutput.ReadLine());
                SendEmail.Save("desk@hotel.test", "secret", "boss@hotel.test", "Phòng {Ten_Phong} đã ghi thẻ", "<b>Thẻ phòng {Ten_Phong}</b>", true);

                Assert.Equal("", SendEmail.Write_SendEmail("305"));

                string received = File.ReadAllText(Path.Combine(outdir, "0001.txt"));
                Assert.Contains("To: boss@hotel.test", received);
                Assert.Contains("Login: desk@hotel.test", received);
                Assert.Contains("Subject: Phòng 305 đã ghi thẻ", received);
                Assert.Contains("<b>Thẻ phòng 305</b>", received);

                SendEmail.Save("desk@hotel.test", "wrong", "boss@hotel.test", "Phòng {Ten_Phong}", "Thẻ {Ten_Phong}", true);
                // With the wrong password the login is refused, the returned text names
                // SmtpException, and outdir still holds only the first message.
                Assert.Contains("SmtpException", SendEmail.Write_SendEmail("306"));
                Assert.Single(Directory.GetFiles(outdir));
            }
            finally
            {
                server.Kill();
            }
        }
    }
}
