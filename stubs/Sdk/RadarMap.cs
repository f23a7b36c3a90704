// Stand-in for SpringGUI's RadarMap (a UI radar chart): it keeps the data it is given; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.UI;

namespace SpringGUI
{
    public class RadarMap : MaskableGraphic
    {
        public object data;

        public void Inject<T>(IList<T> datas)
        {
            data = datas;
        }

        public void My_OnDestroy()
        {
            data = null;
        }
    }
}
