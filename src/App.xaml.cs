/*
 * Sets up the application. The constructor hooks a global unhandled-exception handler, turns on
 * the frame rate counter when a debugger is attached, loads the XAML and then creates the root
 * PhoneApplicationFrame. The frame is not shown at once: it becomes RootVisual only in the handler
 * for its first Navigated event, and that handler then unhooks itself. The launching, activation,
 * deactivation and closing handlers are empty.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace MemoMosaic
{
    public partial class App : Application
    {
        /// <summary>
        /// 提供對電話應用程式之根框架的輕鬆存取。
        /// </summary>
        /// <returns>電話應用程式的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 建構函式
        /// </summary>
        public App()
        {
            // 全域未處理的例外狀況處理常式。
            UnhandledException += Application_UnhandledException;

            // 顯示圖形分析中的目前的音訊框速率計數器。
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // Debug aid only; when no debugger is attached, the counter stays off.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
            }

            // Loads the application's XAML before the frame is created below.
            InitializeComponent();

            // 電話特定的初始設定
            InitializePhoneApplication();
        }

        // 應用程式啟動時 (例如從 [開始] 功能表啟動時) 執行的程式碼
        // 這個程式碼在重新啟動應用程式時不會執行
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // 應用程式啟動(如果未暫存) 時執行的程式碼
        // 這沒有在暫存應用程式時被觸發
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // 應用程式停用時執行的程式碼
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // 應用程式關閉時執行的程式碼 (例如，如果使用者按 Back)
        // 這個程式碼在停用應用程式時不會執行
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // 導覽更失敗時執行的程式碼
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // When no debugger is attached, the failure is neither reported nor handled here.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // 導覽已失敗: 中斷進入偵錯工具
                System.Diagnostics.Debugger.Break();
            }
        }

        // 有未處理的例外狀況時所執行的程式碼
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is never set, so outside the debugger the exception stays unhandled.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // 發生未處理的例外狀況: 中斷進入偵錯工具
                System.Diagnostics.Debugger.Break();
            }
        }

        #region 電話應用程式初始設定

        // 避免兩次初始設定
        bool phoneApplicationInitialized = false;

        // 請勿在此新增程式碼
        // 這個方法必須保留在此位置
        private void InitializePhoneApplication()
        {
            // The flag turns a second call into a no-op, so the frame and its handlers are created
            // only once.
            if (phoneApplicationInitialized)
                return;

            // 建立框架，但先不指派給 RootVisual; 建立啟動映像格。
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is set only after the first page has navigated, so nothing is rendered
            // before that page is ready; the handler then removes itself.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 處理導覽失敗
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // 確保我們不要再次初始設定
            phoneApplicationInitialized = true;
        }

        // 請勿在此新增程式碼
        // 這個方法必須保留在此位置
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 設定根視覺設備以允許應用程式呈現。
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 移除此處理常式，因為此後便不再需要
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
