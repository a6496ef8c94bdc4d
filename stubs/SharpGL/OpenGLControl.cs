// Stand-in for SharpGL's OpenGLControl (a renderer, not rebuilt here): a double-buffered
// UserControl that takes the designer's settings and draws nothing itself. PointcloudViewer
// paints the point clouds on it with System.Drawing.
using System.ComponentModel;
using System.Windows.Forms;

namespace SharpGL.Version
{
    public enum OpenGLVersion
    {
        OpenGL2_1
    }
}

namespace SharpGL
{
    public enum RenderContextType
    {
        DIBSection
    }

    public enum RenderTrigger
    {
        TimerBased,
        Manual
    }

    public class OpenGLControl : UserControl, ISupportInitialize
    {
        public OpenGLControl()
        {
            DoubleBuffered = true;
        }

        public bool DrawFPS { get; set; }

        public SharpGL.Version.OpenGLVersion OpenGLVersion { get; set; }

        public RenderContextType RenderContextType { get; set; }

        public RenderTrigger RenderTrigger { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
