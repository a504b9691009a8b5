/*
 * Counts down 3, 2, 1, 0 in a label, one step per 800 ms timer tick, then closes. Escape closes it
 * sooner, and WindowClosed fires only when the window closes early.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using DRARAREN.CustomException;
using System.Windows.Threading;

namespace garnoRen
{
	public partial class CountDownWnd : Window
	{
		public event CountDownClosingEventHandler WindowClosed;

		public delegate void CountDownClosingEventHandler();

		System.Timers.Timer timer = new System.Timers.Timer(800);
		int number = 3;
		public CountDownWnd()
		{
			this.InitializeComponent();
		}

		void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				// Elapsed runs off the UI thread, so the label and number are handled on the
				// dispatcher.
				Dispatcher.BeginInvoke(new Action(() =>
				{
					timerLbl.Content = number;
					if (number == 0)
					{
						timer.Stop();
						Close();
					}
					// Decrements after display, so a finished countdown leaves number at -1.
					number--;
				}));
			}
			catch (Exception ex)
			{
				Error.WriteLog("In countdown timer", ex.ToString());
			}
		}

		public static readonly DependencyProperty TimeToGoProperty = DependencyProperty.Register(
			"TimeToGo", typeof(string), typeof(CountDownWnd));

		private void Window_Loaded_1(object sender, RoutedEventArgs e)
		{
			timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
			timer.Start();

		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				Error.WriteLog("In countdown Esc pressed", string.Empty);
				timer.Stop();
				Close();
			}
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			// Escape before any tick leaves number at 3, so WindowClosed is raised; a finished
			// countdown does not raise it.
			if (number >= 1)
			{
				timer.Stop();
				WindowClosed?.Invoke();
			}
		}
	}
}
