/*
 * Gives Label a BitmapSource Image dependency property, registered under the same name as its CLR
 * wrapper, which only forwards to GetValue and SetValue, so templates and bindings can use it.
 */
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
                return (BitmapSource)GetValue(LabelImage);
            }
            set
            {
                SetValue(LabelImage, value);
            }
        }

        public static DependencyProperty LabelImage =
            DependencyProperty.Register("Image", typeof(BitmapSource), typeof(CustomLabel));
    }
}
