// System.Deployment.Application.ApplicationDeployment（ClickOnce の配置情報）の代わり。
// ここでの実行は ClickOnce で配置されていないローカル実行なので、IsNetworkDeployed は false。
using System;

namespace System.Deployment.Application
{
    /// <summary>ClickOnce の配置情報</summary>
    public class ApplicationDeployment
    {
        private ApplicationDeployment()
        {
        }

        /// <summary>ClickOnce で配置されたか（常に false）</summary>
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        /// <summary>配置されていないので例外</summary>
        public static ApplicationDeployment CurrentDeployment
        {
            // The real class throws InvalidDeploymentException here; this stub throws
            // InvalidOperationException.
            get { throw new InvalidOperationException("アプリケーションはネットワーク配置されていません"); }
        }

        public Version CurrentVersion
        {
            get { return new Version(0, 0, 0, 0); }
        }
    }
}
