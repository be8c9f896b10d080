using System;
using System.Windows.Forms;
using Stimulsoft.Report.Components;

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
    /// <summary>Raised on each tick with the component animated (null: any).</summary>
    public event Action<StiComponent> Animation;

    /// <summary>Raised when a reverse run has finished.</summary>
    public event Action ReverseEnd;
    #endregion

    #region Properties
    public double Speed { get; set; } = 1;

    public object Tag { get; set; }

    public bool IsReverse { get; private set; }
    #endregion

    #region Methods
    public void Start()
    {
        if (timer == null)
        {
            timer = new Timer { Interval = 30 };
            timer.Tick += (s, e) => Animation?.Invoke(null);
        }
        timer.Start();
    }

    /// <summary>
    /// Runs the animation for the seconds given (the element's drawing goes back before it changes), then finishes.
    /// </summary>
    public void StartReverse(double duration)
    {
        IsReverse = true;
        Start();

        var stopTimer = new Timer { Interval = Math.Max(1, (int)(duration * 1000)) };
        stopTimer.Tick += (s, e) =>
        {
            stopTimer.Stop();
            stopTimer.Dispose();
            Finish();
            IsReverse = false;
            ReverseEnd?.Invoke();
        };
        stopTimer.Start();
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
