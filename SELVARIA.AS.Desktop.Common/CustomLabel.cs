using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SELVARIA.AS.Desktop.Common
{
    public class CustomLabel : Label
    {
        public BitmapSource Image
        {
            get
            {
                return (BitmapSource)GetValue(ButtonImage);
            }
            set
            {
                SetValue(ButtonImage, value);
            }
        }

        public static DependencyProperty ButtonImage =
            DependencyProperty.Register("Image", typeof(BitmapSource), typeof(CustomLabel));
    }
}
