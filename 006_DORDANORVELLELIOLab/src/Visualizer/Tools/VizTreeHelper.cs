/*
 * Follows Parent links from the given node to its topmost ancestor and returns it as a
 * VizTypeNode, or null when the input is null or the root is another type.
 */
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace Visualizer.Tools
{
    public class VizTreeHelper
    {
        public static VizTypeNode GetRootNode(VizTypeBase vTB) {
            VizTypeBase tmp = vTB;

            while(tmp != null && tmp.Parent != null) {
                tmp = tmp.Parent;
            }

            return tmp as VizTypeNode;
        }
    }
}
