/*
 * Once initialised on an EnChart, this handler listens for mouse-up on it and asks the chart's
 * context to move the screen to the clicked point, measured in the control's own coordinates.
 * HandlerBase calls OnInit and OnRelease to attach and detach the single delegate kept in
 * OnMouseUpHandler.
 */
using System.Windows;
using System.Windows.Input;

namespace EnChartPresentation
{
	public class ClickHandler : HandlerBase
	{
		public ClickHandler()
		{
			bool flag = false;
			// If creating the delegate throws, Dispose(true) runs before the exception leaves the
			// constructor.
			try
			{
				this.OnMouseUpHandler = new MouseButtonEventHandler(this.OnMouseUp);
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					this.Dispose(true);
				}
			}
		}

		protected override void OnInit(object source)
		{
			// Only the exact EnChart type is wired; a subclass of EnChart fails this test and is
			// left alone.
			if (source.GetType() == typeof(EnChart))
			{
				((EnChart)source).MouseUp += this.OnMouseUpHandler;
			}
		}

		protected override void OnRelease(object source)
		{
			if (source.GetType() == typeof(EnChart))
			{
				((EnChart)source).MouseUp -= this.OnMouseUpHandler;
			}
		}

		private void OnMouseUp(object sender, MouseButtonEventArgs e)
		{
			EnChart enChart = (EnChart)sender;
			if (enChart == null || enChart.Context == null)
			{
				return;
			}
			Point position = e.GetPosition(enChart);
			enChart.Context.MoveScreen(position);
		}

		private MouseButtonEventHandler OnMouseUpHandler;
	}
}
