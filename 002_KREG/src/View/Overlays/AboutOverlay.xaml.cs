namespace KREG.View.Overlays
{
    using Logger;
    using PropertyChanged;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using KREG.Services.Interfaces;
    using Formatting = Newtonsoft.Json.Formatting;
    using KREG.ViewModels.Common;
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.Wpf;
    using MarkdownSharp;

    /// <summary>
    /// Interaction logic for AboutOverlay.xaml
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class AboutOverlay : Window
    {
        /// <summary>
        /// Used only for the single GetAbout call in the constructor.
        /// </summary>
        private readonly IKregAboutService KregAboutService;
        /// <summary>
        /// Used only by LogError, when serving an image fails.
        /// </summary>
        private readonly ILoggerService LoggerService;

        public AboutOverlay(IKregAboutService kregAboutService,ILoggerService loggerService)
        {
            InitializeComponent();
            LoggerService = loggerService;
            KregAboutService = kregAboutService;

            var about = KregAboutService.GetAbout();

            // MarkdownSharp turns the about text into HTML once, before the WebView exists, and
            // the HTML string is captured for the deferred navigation.
            var markdown = new MarkdownSharp.Markdown();
            string resultAsHtml = markdown.Transform(about.AboutText);

            // BeginInvoke defers navigation until the dispatcher next runs queued work, so the
            // async WebView setup starts after the constructor has returned.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                NavigateTo(resultAsHtml);
            }));
        }

        private async void NavigateTo(string htmlString)
        {
            var opts = new CoreWebView2EnvironmentOptions("--disable-web-security --allow-file-access-from-files --allow-file-access");
            // CoreWebView2 stays null until EnsureCoreWebView2Async completes, so each use of it
            // below comes after both awaits.
            var env = await CoreWebView2Environment.CreateAsync(null, null, opts);
            await WebView.EnsureCoreWebView2Async(env);
            WebView.CoreWebView2.NavigateToString(htmlString);

            // The "*" pattern with the Image context means the handler below receives image
            // requests of any URL, and no other resource kinds.
            WebView.CoreWebView2.AddWebResourceRequestedFilter("*", CoreWebView2WebResourceContext.Image);

            // Bind a handler to the CoreWebView2's WebResourceRequested event.
            WebView.CoreWebView2.WebResourceRequested += delegate (object sender, CoreWebView2WebResourceRequestedEventArgs args)
            {


                try
                {
                    CoreWebView2WebResourceRequest request = args.Request;

                    // Non-file requests get no Response, so WebView2 loads them normally.
                    if (!request.Uri.StartsWith("file:///", StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }
                    else
                    {
                        string filePath = Uri.UnescapeDataString(request.Uri.Substring("file:///".Length).Replace("/", "\\"));

                        // Any extension not matched below, such as ".jpg" or none at all, is
                        // served as JPEG.
                        var receivedContentType = "image/jpeg";
                        if (filePath.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                            receivedContentType = "image/png";
                        else if (filePath.EndsWith(".gif", StringComparison.OrdinalIgnoreCase))
                            receivedContentType = "image/gif";
                        else if (filePath.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase))
                            receivedContentType = "image/bmp";

                        MemoryStream stream2 = new MemoryStream();

                        using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            byte[] bytes = new byte[fs.Length];
                            fs.Read(bytes, 0, bytes.Length);
                            fs.Close();

                            stream2.Write(bytes, 0, bytes.Length);
                            // Rewinds the stream so WebView2 reads the image from its first byte.
                            stream2.Position = 0;
                        }

                        // The response carries status 200 and a single Content-Type header.
                        CoreWebView2WebResourceResponse response = WebView.CoreWebView2.Environment.CreateWebResourceResponse(stream2, 200, "OK", "Content-Type: " + receivedContentType);
                        args.Response = response;
                    }
                }
                catch (Exception ex)
                {
                    // On failure, for example a missing file, args.Response stays unset and the
                    // error is logged.
                    var message = ex.Message;
                    var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                    var currentMethod = MethodBase.GetCurrentMethod().Name;
                    LogError(message, ex, currentClass, currentMethod);
                }
            };
        }

        private void BtnKlar_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Wraps the message in a one-item LogPost list, which is the form the logger service
        /// takes.
        /// </summary>
        private void LogError(string message, Exception ex, string currentClass, string currentMethod)
        {
            var logPost = new Logger.LogPost { Message = message };
            LoggerService.LogError(new List<LogPost>() { logPost }, currentClass, currentMethod, ex);
        }
    }
}
