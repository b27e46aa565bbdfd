/*
 * Draws a Windows Forms track with a single thumb that marks a sub-range [ValueMin, ValueMax]
 * inside [Minimum, Maximum], laid out along Width or, when IsVScroll is set, along Height. While
 * no left button is held, OnMouseMove hit-tests the thumb to choose a MouseAction and a cursor.
 * OnMouseDown on the thumb records an anchor value, later moves apply the chosen action, and
 * OnMouseUp ends the drag. GetPointFromValue and GetValueFromPoint convert linearly between values
 * and pixels, and each paint redraws the thumb from the current values. The setters and clamping
 * helpers keep ValueMin strictly below ValueMax, and changes raise ValueChangedEvent either on
 * each drag step or once on release.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
  /// <summary>
  /// Handles the horizontal or vertical scrollbar.
  /// </summary>
  public class CaldeviaValueScrollBar : Control
  {
    /// <summary>
    /// Defines what the user is trying to do.
    /// <list type="none">
    /// <item><term>none</term><description>No change</description></item>
    /// <item><term>dragMin</term><description>Stop value changed</description></item>
    /// <item><term>dragMax</term><description>Start value changed</description></item>
    /// <item><term>move</term><description>Move both values</description></item>
    /// </list>
    /// </summary>
    public enum MouseAction
    {
      /// <summary>
      /// With ResizeThumb false, hovering only ever assigns none or move, and the dragMin and
      /// dragMax cases in OnMouseMove do nothing.
      /// </summary>
      none = 0,
      dragMin = 1,
      dragMax = 2,
      move = 3
    }

    // Private fields.
    MouseAction _mouseAction;
    /// <summary>
    /// True only between a left press that landed on the thumb and the next left release; it
    /// switches OnMouseMove from hit-testing to dragging and selects the pressed gradient in
    /// DrawButton.
    /// </summary>
    bool _leftMouseDown;
    bool _resizeThumb = true;
    /// <summary>
    /// Value under the pointer when the drag started, shifted along with the thumb during a move;
    /// -1 while no drag is active.
    /// </summary>
    int _mouseDownValue = -1;
    int _maximum = 100;
    bool _isVScroll;
    int _minimum;
    /// <summary>
    /// With the other defaults this gives an initial thumb covering 0..2 of a 0..100 track.
    /// </summary>
    int _valueMax = 2;
    int _valueMin;
    bool _valueChangeWhileDragging = true;

    public bool IsVScroll
    {
      get { return _isVScroll; }
      set { _isVScroll = value; }
    }

    public bool ResizeThumb
    {
      get { return _resizeThumb; }
      set { _resizeThumb = value; }
    }

    public MouseAction CurrMouseAction
    {
      get { return _mouseAction; }
    }

    public int Minimum
    {
      get
      {
        return _minimum;
      }
      set
      {
        // Negative bounds are rejected. Raising Minimum to or past Maximum first lifts Maximum to
        // value + 1 so the span stays at least one; e.g. Minimum = 150 with Maximum 100 gives
        // Maximum 151.
        if (value < 0)
        {
          throw new ArgumentOutOfRangeException("Minimum", "Value cannot be negative.");
        }
        if (value >= _maximum)
        {
          Maximum = value + 1;
        }
        // Pulling ValueMin up goes through the ValueMin setter, so it raises ValueChangedEvent and
        // may push ValueMax up as well.
        if (ValueMin < value)
        {
          ValueMin = value;
        }
        _minimum = value;
        Refresh();
      }
    }

    public int Maximum
    {
      get
      {
        return _maximum;
      }
      set
      {
        // Lowering Maximum to or below Minimum drops Minimum to value - 1 first, which throws for
        // value 0 because Minimum cannot be negative.
        if (value <= Minimum)
        {
          Minimum = value - 1;
        }
        // ValueMax is pulled down through its setter, which also lowers ValueMin if needed and
        // raises ValueChangedEvent.
        if (ValueMax > value)
        {
          ValueMax = value;
        }
        _maximum = value;
        Refresh();
      }
    }

    public int ValueMin
    {
      get
      {
        return _valueMin;
      }
      set
      {
        // Assigning the current value does nothing and raises no event; otherwise SetValueMin
        // clamps the value (and throws if it is out of bounds), then listeners are notified and
        // the control repaints.
        if (value == _valueMin)
        {
          return;
        }
        SetValueMin(value);
        InvokeValueChangedHandler();
        Refresh();
      }
    }

    public int ValueMax
    {
      get
      {
        return _valueMax;
      }
      set
      {
        // SetValueMax does no range check against Maximum; it only bumps a value at or below
        // Minimum up by one and pushes ValueMin below the result.
        if (value == _valueMax)
        {
          return;
        }
        SetValueMax(value);
        InvokeValueChangedHandler();
        Refresh();
      }
    }

    /// <summary>
    /// Returns true if the scrollbar is operated by the user by holding down the left mouse key
    /// </summary>
    [Description("Returns true if the scrollbar is operated by the user by holding down the left mouse key")]
    public bool IsBusy
    {
      get { return _leftMouseDown; }
    }

    public bool ValueChangeWhileDragging
    {
      get { return _valueChangeWhileDragging; }
      // When true, each drag step raises ValueChangedEvent; when false, the event is raised once
      // when the left button is released.
      set
      {
        _valueChangeWhileDragging = value;
      }
    }

    public CaldeviaValueScrollBar()
    {
      // Double buffering avoids flicker from the Refresh calls made on every drag step.
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      DrawButton(e.Graphics);
      base.OnPaint(e);
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
      // Double-clicking the thumb of a resizable bar expands the range to the full [Minimum,
      // Maximum]; the fields are written directly, so no clamping runs and no repaint is requested
      // here.
      if (_resizeThumb && e.Button == MouseButtons.Left && IsButtonPoint(e))
      {
        _valueMax = _maximum;
        _valueMin = _minimum;
        InvokeValueChangedHandler();
      }
      base.OnMouseDoubleClick(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      if (!Enabled)
      {
        return;
      }
      // While dragging, the action chosen by the last hover test is applied without re-testing the
      // thumb, so the drag continues even after the pointer leaves it.
      if (_leftMouseDown)
      {
        switch (_mouseAction)
        {
          case MouseAction.move:
            //------------------- Slide button -------------------
            int currentValue = 0;
            if (!_isVScroll)
            {
              currentValue = GetValueFromPoint(e.X);
            }
            else
            {
              currentValue = GetValueFromPoint(e.Y);
            }
            if (currentValue == _mouseDownValue)
            {
              break;
            }
            // The shift is clamped so neither end leaves [Minimum, Maximum]. E.g. range 10..30 of
            // 0..100, anchor 20, pointer at value 5: a difference of -15 would put the start at
            // -5, so it becomes -10, giving 0..20 and an anchor of 10.
            int difference = currentValue - _mouseDownValue;
            if ((_valueMin + difference) < _minimum)
            {
              difference = _minimum - _valueMin;
            }
            else if ((_valueMax + difference) > _maximum)
            {
              difference = _maximum - _valueMax;
            }
            _valueMin = _valueMin + difference;
            _valueMax = _valueMax + difference;
            // Moving the anchor by the applied shift rather than the raw one makes the next step
            // measure from where the thumb actually went.
            _mouseDownValue = _mouseDownValue + difference;
            if (_valueChangeWhileDragging)
            {
              InvokeValueChangedHandler();
            }
            Refresh();
            break;
          case MouseAction.dragMin:
            if (!_resizeThumb)
            {
              break;
            }
            //------------------- Stop ValueChanged -------------------
            int stopValue = 0;
            if (!_isVScroll)
            {
              stopValue = GetValueFromPoint(e.X);
            }
            else
            {
              stopValue = GetValueFromPoint(e.Y);
            }
            // The start follows the pointer but stays within [Minimum, ValueMax - 1]; e.g. with
            // ValueMax 30, a pointer at value 35 gives 29.
            if (stopValue < _minimum)
            {
              stopValue = _minimum;
            }
            else if (stopValue > (_valueMax - 1))
            {
              stopValue = _valueMax - 1;
            }
            _valueMin = stopValue;
            if (_valueChangeWhileDragging)
            {
              InvokeValueChangedHandler();
            }
            Refresh();
            break;
          case MouseAction.dragMax:
            if (!_resizeThumb)
            {
              break;
            }
            //------------------- Start ValueChanged -------------------
            int startValue = 0;
            if (!_isVScroll)
            {
              startValue = GetValueFromPoint(e.X);
            }
            else
            {
              startValue = GetValueFromPoint(e.Y);
            }
            // The end follows the pointer but stays within [ValueMin + 1, Maximum], keeping the
            // range at least one unit wide.
            if (startValue > _maximum)
            {
              startValue = _maximum;
            }
            else if (startValue < (_valueMin + 1))
            {
              startValue = _valueMin + 1;
            }
            _valueMax = startValue;
            if (_valueChangeWhileDragging)
            {
              InvokeValueChangedHandler();
            }
            Refresh();
            break;
        }
      }
      else
      {
        //------------------- Button press 1 -------------------
        int pointMin = GetPointFromValue(_valueMin);
        // Hover test: a 4-pixel band just inside each end of the thumb selects resizing, the area
        // between selects move, and anything else selects none; the cursor shows the choice.
        int pointMax = GetPointFromValue(_valueMax);

        if (!_isVScroll)
        {
          if (e.X > pointMin && e.X < (pointMin + 5))
          {
            if (_resizeThumb)
            {
              _mouseAction = MouseAction.dragMin;
              Cursor = Cursors.SizeWE;
            }
          }
          else if (e.X > (pointMax - 5) && e.X < pointMax)
          {
            if (_resizeThumb)
            {
              _mouseAction = MouseAction.dragMax;
              Cursor = Cursors.SizeWE;
            }
          }
          else if (e.X >= (pointMin + 5) && e.X <= (pointMax - 5))
          {
            _mouseAction = MouseAction.move;
            Cursor = Cursors.Default;
          }
          else
          {
            _mouseAction = MouseAction.none;
            Cursor = Cursors.Default;
          }
        }
        else
        {
          // The vertical test mirrors the horizontal one, except that its move band covers
          // pointMin through pointMax, so end pixels not claimed by an edge band also count as
          // move.
          if (e.Y > pointMin && e.Y < (pointMin + 5))
          {
            if (_resizeThumb)
            {
              _mouseAction = MouseAction.dragMin;
              Cursor = Cursors.SizeNS;
            }
          }
          else if (e.Y > (pointMax - 5) && e.Y < pointMax)
          {
            if (_resizeThumb)
            {
              _mouseAction = MouseAction.dragMax;
              Cursor = Cursors.SizeNS;
            }
          }
          else if (e.Y >= pointMin && e.Y <= pointMax)
          {
            _mouseAction = MouseAction.move;
            Cursor = Cursors.Default;
          }
          else
          {
            _mouseAction = MouseAction.none;
            Cursor = Cursors.Default;
          }
        }
      }
      base.OnMouseMove(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (!Enabled)
      {
        return;
      }
      // Only a left press on the thumb starts a drag; the anchor is the value under the pointer,
      // and later moves are measured against it.
      if (e.Button == MouseButtons.Left && IsButtonPoint(e))
      {
        _leftMouseDown = true;
        if (!_isVScroll)
        {
          _mouseDownValue = GetValueFromPoint(e.X);
        }
        else
        {
          _mouseDownValue = GetValueFromPoint(e.Y);
        }
      }

      base.OnMouseDown(e);
      Refresh();
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      if (!Enabled)
      {
        return;
      }
      // Any left release ends the drag and clears the anchor. With ValueChangeWhileDragging off,
      // listeners get their single deferred notification here, whether or not a drag took place.
      if (e.Button == MouseButtons.Left)
      {
        _leftMouseDown = false;
        _mouseDownValue = -1;
        if (!_valueChangeWhileDragging)
        {
          InvokeValueChangedHandler();
        }
      }

      base.OnMouseUp(e);
      Refresh();
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      // Clearing the action and cursor keeps a resize cursor from staying set after the pointer
      // leaves.
      _mouseAction = MouseAction.none;
      Cursor = Cursors.Default;
      base.OnMouseLeave(e);
    }

    protected void DrawButton(Graphics g)
    {
      if (!_isVScroll)
      {
        int pointMin = GetPointFromValue(_valueMin);
        // The drawn end is one pixel less than the end used by IsButtonPoint.
        int pointMax = GetPointFromValue(_valueMax) - 1;

        g.SmoothingMode = SmoothingMode.AntiAlias;

        // A thumb narrower than 5 pixels is widened to 5 toward the side with more free range.
        // E.g. 0..1000 over 200 pixels with range 0..10 gives pointMin 0 and pointMax 1, and since
        // 0 < 990 the thumb grows forward to 0..5.
        if (Math.Abs(pointMax - pointMin) < 5)
        {
          if ((_valueMin - _minimum) < (_maximum - _valueMax))
          {
            pointMax = pointMin + 5;
          }
          else
          {
            pointMin = pointMax - 5;
          }
        }

        Rectangle size = new Rectangle(pointMin, 0, pointMax - pointMin, Height - 1);
        LinearGradientBrush brush;
        // At a 90-degree angle the gradient runs top to bottom; a pressed thumb swaps the two
        // colours of the idle thumb, and a disabled thumb uses greys.
        if (Enabled)
        {
          brush = _leftMouseDown ? new LinearGradientBrush(size,
                                                           CaldeviaColours.GetColour(Color.FromArgb(50, 50, 50)),
                                                           CaldeviaColours.GetColour(Color.White), 90.0f)
                    : new LinearGradientBrush(size, CaldeviaColours.GetColour(Color.White),
                                              CaldeviaColours.GetColour(Color.FromArgb(50, 50, 50)), 90.0f);
        }
        else
        {
          brush = new LinearGradientBrush(size, CaldeviaColours.GetColour(Color.FromArgb(200, 200, 200)),
                                          CaldeviaColours.GetColour(Color.FromArgb(120, 120, 120)), 90.0f);
        }
        Pen pen = new Pen(CaldeviaColours.GetColour(Color.FromArgb(55, 55, 55)));

        // percent is the corner-arc diameter: 10 by default, 60% of Height for controls under 25
        // pixels high, and 2.5 when Width is under 6, with the Width test applied last.
        float percent = 10.0f;
        if (Height < 25)
        {
          percent = Height * 0.6f;
        }
        if (Width < 6)
        {
          percent = 2.5f;
        }

        GraphicsPath myGraphicsPath = new GraphicsPath();
        // The four quarter-arcs run clockwise from the top-left corner, and CloseAllFigures joins
        // them into a rounded rectangle.
        myGraphicsPath.AddArc(pointMin, 1, percent, percent, 180, 90);
        myGraphicsPath.AddArc(pointMax - percent, 1, percent, percent, 270, 90);
        myGraphicsPath.AddArc(pointMax - percent, Height - percent - 2, percent, percent, 0, 90);
        myGraphicsPath.AddArc(pointMin, Height - percent - 2, percent, percent, 90, 90);
        myGraphicsPath.CloseAllFigures();
        g.FillPath(brush, myGraphicsPath);
        g.DrawPath(pen, myGraphicsPath);

        g.SmoothingMode = SmoothingMode.None;
        pen.Color = CaldeviaColours.GetColour(Color.Black);
        pen.Width = 0.5f;
        // The grip is four dark vertical lines at -3, -1, +1 and +3 pixels from the thumb centre,
        // spanning 30% to 65% of the height; light-grey copies offset one pixel right and down
        // follow.
        g.DrawLine(pen, pointMin - 3 + (pointMax - pointMin) / 2.0f, Height * 0.3f, pointMin - 3 + (pointMax - pointMin) / 2.0f,
                   Height * 0.65f);
        g.DrawLine(pen, pointMin - 1 + (pointMax - pointMin) / 2.0f, Height * 0.3f, pointMin - 1 + (pointMax - pointMin) / 2.0f,
                   Height * 0.65f);
        g.DrawLine(pen, pointMin + 1 + (pointMax - pointMin) / 2.0f, Height * 0.3f, pointMin + 1 + (pointMax - pointMin) / 2.0f,
                   Height * 0.65f);
        g.DrawLine(pen, pointMin + 3 + (pointMax - pointMin) / 2.0f, Height * 0.3f, pointMin + 3 + (pointMax - pointMin) / 2.0f,
                   Height * 0.65f);
        pen.Color = CaldeviaColours.GetColour(Color.LightGray);
        g.DrawLine(pen, pointMin - 3 + (pointMax - pointMin) / 2.0f + 1, Height * 0.3f + 1, pointMin - 3 + (pointMax - pointMin) / 2.0f + 1,
                   Height * 0.65f + 1);
        g.DrawLine(pen, pointMin - 1 + (pointMax - pointMin) / 2.0f + 1, Height * 0.3f + 1, pointMin - 1 + (pointMax - pointMin) / 2.0f + 1,
                   Height * 0.65f + 1);
        g.DrawLine(pen, pointMin + 1 + (pointMax - pointMin) / 2.0f + 1, Height * 0.3f + 1, pointMin + 1 + (pointMax - pointMin) / 2.0f + 1,
                   Height * 0.65f + 1);
        g.DrawLine(pen, pointMin + 3 + (pointMax - pointMin) / 2.0f + 1, Height * 0.3f + 1, pointMin + 3 + (pointMax - pointMin) / 2.0f + 1,
                   Height * 0.65f + 1);
        brush.Dispose();
        pen.Dispose();
      }
        //---------------------------------- PAINT VERTICAL ----------------------------------
      else if (_isVScroll)
      {
        int pointMin = GetPointFromValue(_valueMin);
        int pointMax = GetPointFromValue(_valueMax) - 1;

        g.SmoothingMode = SmoothingMode.AntiAlias;

        // The same 5-pixel minimum as the horizontal branch, applied to the thumb's height.
        if (Math.Abs(pointMax - pointMin) < 5)
        {
          if ((_valueMin - _minimum) < (_maximum - _valueMax))
          {
            pointMax = pointMin + 5;
          }
          else
          {
            pointMin = pointMax - 5;
          }
        }

        Rectangle size = new Rectangle(0, pointMin, Width - 1, pointMax - pointMin);
        LinearGradientBrush brush;
        if (Enabled)
        {
          brush = _leftMouseDown ? new LinearGradientBrush(size,
                                                           CaldeviaColours.GetColour(Color.FromArgb(50, 50, 50)),
                                                           CaldeviaColours.GetColour(Color.White),
                                                           90.0f)
                                  : new LinearGradientBrush(size,
                                                            CaldeviaColours.GetColour(Color.White),
                                                            CaldeviaColours.GetColour(Color.FromArgb(50, 50, 50)), 90.0f);
        }
        else
        {
          brush = new LinearGradientBrush(size, CaldeviaColours.GetColour(Color.FromArgb(200, 200, 200)),
                                          CaldeviaColours.GetColour(Color.FromArgb(120, 120, 120)), 90.0f);
        }
        Pen pen = new Pen(CaldeviaColours.GetColour(Color.FromArgb(55, 55, 55)));
        float percent = 10.0f;
        if (Height < 25)
        {
          percent = Height * 0.6f;
        }

        //Fix on the height
        if (size.Height < 20)
        {
          // Halving the diameter for a thumb shorter than 20 pixels makes the top and bottom arcs
          // meet instead of overlapping.
          percent = size.Height / 2.0f;
        }

        GraphicsPath myGraphicsPath = new GraphicsPath();
        myGraphicsPath.AddArc(1, pointMin, percent, percent, 180, 90);
        myGraphicsPath.AddArc(Width - percent - 2, pointMin, percent, percent, 270, 90);
        myGraphicsPath.AddArc(Width - percent - 2, pointMax - percent, percent, percent, 0, 90);
        myGraphicsPath.AddArc(1, pointMax - percent, percent, percent, 90, 90);
        myGraphicsPath.CloseAllFigures();
        g.FillPath(brush, myGraphicsPath);
        g.DrawPath(pen, myGraphicsPath);

        g.SmoothingMode = SmoothingMode.None;
        pen.Color = CaldeviaColours.GetColour(Color.Black);
        pen.Width = 0.5f;
        // The vertical grip uses horizontal lines across 30% to 65% of the width, with the light
        // copies one pixel lower.
        g.DrawLine(pen, Width * 0.3f, pointMin - 3 + (pointMax - pointMin) / 2.0f, Width * 0.65f,
                   pointMin - 3 + (pointMax - pointMin) / 2.0f);
        g.DrawLine(pen, Width * 0.3f, pointMin - 1 + (pointMax - pointMin) / 2.0f, Width * 0.65f,
                   pointMin - 1 + (pointMax - pointMin) / 2.0f);
        g.DrawLine(pen, Width * 0.3f, pointMin + 1 + (pointMax - pointMin) / 2.0f, Width * 0.65f,
                   pointMin + 1 + (pointMax - pointMin) / 2.0f);
        g.DrawLine(pen, Width * 0.3f, pointMin + 3 + (pointMax - pointMin) / 2.0f, Width * 0.65f,
                   pointMin + 3 + (pointMax - pointMin) / 2.0f);
        pen.Color = CaldeviaColours.GetColour(Color.LightGray);
        g.DrawLine(pen, Width * 0.3f, pointMin - 3 + (pointMax - pointMin) / 2.0f + 1, Width * 0.65f,
                   pointMin - 3 + (pointMax - pointMin) / 2.0f + 1);
        g.DrawLine(pen, Width * 0.3f, pointMin - 1 + (pointMax - pointMin) / 2.0f + 1, Width * 0.65f,
                   pointMin - 1 + (pointMax - pointMin) / 2.0f + 1);
        g.DrawLine(pen, Width * 0.3f, pointMin + 1 + (pointMax - pointMin) / 2.0f + 1, Width * 0.65f,
                   pointMin + 1 + (pointMax - pointMin) / 2.0f + 1);
        g.DrawLine(pen, Width * 0.3f, pointMin + 3 + (pointMax - pointMin) / 2.0f + 1, Width * 0.65f,
                   pointMin + 3 + (pointMax - pointMin) / 2.0f + 1);
        brush.Dispose();
        pen.Dispose();
      }
    }

    private bool IsButtonPoint(MouseEventArgs e)
    {
      // The hit test is inclusive at both ends and uses only the coordinate along the active axis.
      int pointMin = GetPointFromValue(_valueMin);
      int pointMax = GetPointFromValue(_valueMax);
      return (!_isVScroll) ? (e.X >= pointMin && e.X <= pointMax) : (e.Y >= pointMin && e.Y <= pointMax);
    }

    private int GetPointFromValue(int value)
    {
      if (!_isVScroll)
      {
        // Linear map from value to pixel: e.g. range 0..100 on a 200-pixel width puts value 25 at
        // round(25 * 200 / 100) = 50. The setters keep Maximum above Minimum, so the divisor is
        // never zero.
        return (int)Math.Round(((double)(value - Minimum) * Width) / (Maximum - Minimum), 0);
      }
      else if (_isVScroll)
      {
        return (int)Math.Round(((double)(value - Minimum) * Height) / (Maximum - Minimum), 0);
      }
      return -1;
    }

    private int GetValueFromPoint(int point)
    {
      if (!_isVScroll)
      {
        // Inverse of GetPointFromValue, e.g. pixel 50 of 200 on 0..100 gives 25. The result is not
        // clamped, so points beyond the track yield values outside [Minimum, Maximum], which the
        // drag cases clamp.
        return (int)Math.Round(point / (double)Width * (Maximum - Minimum)) + Minimum;
      }
      else if (_isVScroll)
      {
        return (int)Math.Round(point / (double)Height * (Maximum - Minimum)) + Minimum;
      }
      return -1;
    }

    public void SetValueMinAndMax(int valueMin, int valueMax)
    {
      // A disabled control ignores the call.
      if (!Enabled)
      {
        return;
      }
      int valueMinOld = _valueMin;
      int valueMaxOld = _valueMax;
      // SetValueMin runs first, may throw, and may push ValueMax up before SetValueMax applies the
      // requested end. E.g. range 10..20 set to (50, 60) passes through 50..51 and ends at 50..60.
      // The event fires only if either end changed.
      SetValueMin(valueMin);
      SetValueMax(valueMax);
      if (_valueMin == valueMinOld && _valueMax == valueMaxOld)
      {
        return;
      }
      InvokeValueChangedHandler();
      Refresh();
    }

    public void SetNewValue(int incValue)
    {
      if (!Enabled)
      {
        return;
      }
      int valueMinOld = _valueMin;
      int valueMaxOld = _valueMax;
      // A shift toward the start, or a zero shift, is ignored once the range touches Minimum; a
      // shift toward the end is ignored once it touches Maximum.
      if (_valueMin == _minimum && incValue < 1)
      {
        return;
      }
      if (_valueMax == _maximum && incValue > 0)
      {
        return;
      }
      // A positive shift stops with the end at Maximum.
      if (_valueMax + incValue > _maximum)
      {
        // E.g. range 80..90 of 0..100 with incValue 15 is cut to 10, giving 90..100.
        incValue = _maximum - _valueMax;
      }
      // A negative shift is not clamped, so one that would carry the start below Minimum makes
      // SetValueMin throw.
      SetValueMin(valueMinOld + incValue);
      SetValueMax(valueMaxOld + incValue);
      if (_valueMin == valueMinOld && _valueMax == valueMaxOld)
      {
        return;
      }
      InvokeValueChangedHandler();
      Refresh();
    }

    private void SetValueMin(int valueMin)
    {
      // Values outside [Minimum, Maximum] throw. A start equal to Maximum is moved down one to
      // leave room for the end, and an end at or below the new start is pushed to start + 1; e.g.
      // SetValueMin(100) on 0..100 with end 40 gives 99..100.
      if (valueMin < _minimum || valueMin > _maximum)
      {
        throw new ArgumentOutOfRangeException("Minimum", "Value cannot be negative.");
      }
      int fixValueMin = (valueMin < _maximum) ? valueMin : (valueMin - 1);
      if (_valueMax <= fixValueMin)
      {
        _valueMax = fixValueMin + 1;
      }
      _valueMin = fixValueMin;
    }

    private void SetValueMax(int valueMax)
    {
      // A requested end at or below Minimum is raised by one, and a start at or above the new end
      // is pulled to end - 1, so the start stays below the end.
      int fixValueMax = (valueMax > _minimum) ? valueMax : (valueMax + 1);
      if (_valueMin >= fixValueMax)
      {
        _valueMin = fixValueMax - 1;
      }
      _valueMax = fixValueMax;
    }

    private void InvokeValueChangedHandler()
    {
      // The null check skips raising when there are no subscribers.
      if (ValueChangedEvent != null)
      {
        ValueChangedEvent(this, new EventArgs());
      }
    }

    /// <summary>
    /// Occurs when the control's value changes.
    /// </summary>
    [Description("Occurs when the control's value changes.")]
    public event EventHandler ValueChangedEvent;
  }
}
