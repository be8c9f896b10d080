using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Painters.Context.Animation;

/// <summary>
/// The animation driver of an element control of the dashboards viewer: while it runs, a timer
/// raises Animation on each tick so the control repaints its drawing, until Finish.
/// </summary>
public class StiAnimationEngine : IDisposable
{
    #region Fields
    private Timer timer;
    #endregion

    #region Events
    public event EventHandler Animation;
    #endregion

    #region Methods
    public void Start()
    {
        if (timer == null)
        {
            timer = new Timer { Interval = 30 };
            timer.Tick += (s, e) => Animation?.Invoke(this, EventArgs.Empty);
        }
        timer.Start();
    }

    public void Continue()
    {
        timer?.Start();
    }

    public void Finish()
    {
        timer?.Stop();
    }

    public bool IsRunning(object tag)
    {
        return timer != null && timer.Enabled;
    }

    public void Dispose()
    {
        timer?.Stop();
        timer?.Dispose();
        timer = null;
    }
    #endregion
}
