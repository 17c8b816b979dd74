// Stand-in for the phone's own Microsoft.Phone library: its page and frame, the application
// service that tells of launching and closing, and the tasks that hand over to the phone's mail
// composer and browser, which here write on the console what the phone would open.
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page
    {
        protected virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }

        /// <summary>The phone's part: the user presses Back. True when the page lets it through.</summary>
        public bool PressBackKey()
        {
            var e = new CancelEventArgs();
            OnBackKeyPress(e);
            return !e.Cancel;
        }
    }

    public class PhoneApplicationFrame : Frame
    {
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

        // Raised by a phone that suspends and resumes apps; the stand-in phone never does.
#pragma warning disable CS0067
        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;
#pragma warning restore CS0067

        /// <summary>The phone's part: the app is started anew.</summary>
        public void RaiseLaunching() => Launching?.Invoke(this, new LaunchingEventArgs());

        /// <summary>The phone's part: the app is closed.</summary>
        public void RaiseClosing() => Closing?.Invoke(this, new ClosingEventArgs());
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Phone.Tasks
{
    public class EmailComposeTask
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public void Show() => Console.WriteLine("[e-mail] To: " + To + " | Subject: " + Subject + " | Body: " + Body);
    }

    public class WebBrowserTask
    {
        public string URL { get; set; }

        public void Show() => Console.WriteLine("[browser] " + URL);
    }
}
