// Stand-in for the third-party SkinSoft.OSSkin skinning component, which no registry serves.
// It holds what MainForm's designer sets, paints nothing and checks no licence.
using System.ComponentModel;

namespace SkinSoft.OSSkin
{
    public enum ToolStripRenderStyle
    {
        Default,
        Skinned
    }

    public class OSSkin : Component, ISupportInitialize
    {
        public OSSkin(IContainer container)
        {
            container.Add(this);
        }

        public Licensing.OSSkinLicense License { get; set; }

        public ToolStripRenderStyle ToolStripStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace SkinSoft.OSSkin.Licensing
{
    public class OSSkinLicense
    {
    }
}
