// VSTO の Microsoft.Office.Tools.Ribbon（リボンのデザイナーが使う型）の代わり。
// コードが使うメンバー（standin-excel-vsto.md §3）と、ホストが Load・Click を起こす PerformLoad()・PerformClick() だけを持つ。
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>リボンのコントロールのイベント</summary>
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    /// <summary>リボンのイベント（Load）</summary>
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
    }

    public class RibbonUIEventArgs : EventArgs
    {
    }

    /// <summary>ControlId の種類</summary>
    public enum RibbonControlIdType
    {
        Custom = 0,
        Office = 1,
    }

    /// <summary>タブの ID</summary>
    public class ControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    /// <summary>リボン（RibbonEC の基底）</summary>
    public class RibbonBase : Component
    {
        protected RibbonBase(RibbonFactory factory)
        {
            this.Factory = factory;
            this.Name = "";
            this.RibbonType = "";
            this.Tabs = new List<RibbonTab>();
        }

        public RibbonFactory Factory { get; private set; }

        public string Name { get; set; }

        public string RibbonType { get; set; }

        public IList<RibbonTab> Tabs { get; private set; }

        public event RibbonUIEventHandler Load;

        /// <summary>
        /// Empty in this stub, whereas in VSTO SuspendLayout holds back layout updates of the
        /// ribbon until ResumeLayout.
        /// </summary>
        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        /// <summary>Load を起こす（ホスト用）</summary>
        public void PerformLoad()
        {
            // Load fires only when the host calls this, while in Office it is raised when the
            // ribbon loads.
            this.Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    /// <summary>リボンのコントロールを作る</summary>
    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }

        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }

        public RibbonMenu CreateRibbonMenu() { return new RibbonMenu(); }

        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }

        public RibbonLabel CreateRibbonLabel() { return new RibbonLabel(); }
    }

    /// <summary>リボンのコントロールの共通の基底（Label・Name・Visible・Enabled は値を持つだけ）</summary>
    public class RibbonControl : Component
    {
        public RibbonControl()
        {
            this.Label = "";
            this.Name = "";
            this.Visible = true;
            this.Enabled = true;
        }

        public string Label { get; set; }

        public string Name { get; set; }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// These layout calls do nothing in this stub, whereas in VSTO they suspend, resume and
        /// apply layout of the control.
        /// </summary>
        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    /// <summary>タブ</summary>
    public class RibbonTab : RibbonControl
    {
        public RibbonTab()
        {
            this.ControlId = new ControlId();
            this.Groups = new List<RibbonGroup>();
        }

        public ControlId ControlId { get; private set; }

        public IList<RibbonGroup> Groups { get; private set; }
    }

    /// <summary>グループ</summary>
    public class RibbonGroup : RibbonControl
    {
        public RibbonGroup()
        {
            this.Items = new List<RibbonControl>();
        }

        public IList<RibbonControl> Items { get; private set; }
    }

    /// <summary>メニュー（ボタンのドロップダウン）</summary>
    public class RibbonMenu : RibbonControl
    {
        public RibbonMenu()
        {
            this.Items = new List<RibbonControl>();
        }

        public IList<RibbonControl> Items { get; private set; }
    }

    /// <summary>ボタン</summary>
    public class RibbonButton : RibbonControl
    {
        public System.Drawing.Image Image { get; set; }

        public bool ShowImage { get; set; }

        public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }

        public event RibbonControlEventHandler Click;

        /// <summary>Click を起こす（ホスト用）</summary>
        public void PerformClick()
        {
            // Click fires here even when Enabled or Visible is false, while Office never lets a
            // user click a disabled or hidden button.
            this.Click?.Invoke(this, new RibbonControlEventArgs());
        }
    }

    /// <summary>ラベル</summary>
    public class RibbonLabel : RibbonControl
    {
    }

    /// <summary>アドインのリボンの集まり（ThisRibbonCollection の基底）</summary>
    public class RibbonCollectionBase
    {
        private readonly List<RibbonBase> ribbons = new List<RibbonBase>();

        public void Add(RibbonBase r)
        {
            this.ribbons.Add(r);
        }

        protected T GetRibbon<T>() where T : RibbonBase
        {
            foreach (RibbonBase r in this.ribbons)
            {
                if (r is T) return (T)r;
            }
            return null;
        }
    }
}
