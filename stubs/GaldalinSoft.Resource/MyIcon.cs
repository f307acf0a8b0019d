// Stand-in for GaldalinSoft.Resource.MyIcon, the maker's images of the category tree: blank
// placeholders.
using System.Drawing;

namespace GaldalinSoft.Resource
{
    public static class MyIcon
    {
        public static Bitmap fruit1
        {
            get { return new Bitmap(16, 16); }
        }

        public static Bitmap fruit2
        {
            get { return new Bitmap(16, 16); }
        }

        public static Bitmap fruit3
        {
            get { return new Bitmap(16, 16); }
        }

        public static Bitmap fruit4
        {
            get { return new Bitmap(16, 16); }
        }

        public static Bitmap open
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
