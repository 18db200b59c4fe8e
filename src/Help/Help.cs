/*
 * Opens the compiled help file RalteTra.chm that sits next to the running assembly, either at its
 * default page or at a named topic. When the file is absent, it shows a not-found notification
 * dialog instead.
 */
using System;
using System.IO;
using System.Reflection;
using RalteTra.Localizations;
using MessageBox = RalteTra.Forms.MessageBox;

namespace RalteTra.Help
{
    public class Help
    {
        public static void ShowTopic(string topic = null)
        {
            // CodeBase is a file URI, and LocalPath turns it into a filesystem path before the
            // directory is taken.
            var uri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            var binPath = Path.GetDirectoryName(uri.LocalPath);

            string helpPath = binPath + "\\RalteTra.chm";
            if (File.Exists(helpPath))
            {
                if (topic == null)
                    System.Windows.Forms.Help.ShowHelp(null, helpPath);
                else
                    System.Windows.Forms.Help.ShowHelp(null, helpPath, System.Windows.Forms.HelpNavigator.Topic, topic);
            }
            else
            {
                new MessageBox(Notifications.HelpFileNotFound, null).ShowDialog();
            }
        }
    }
}
