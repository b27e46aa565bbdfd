using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Taltezo.UI.Controls.Wizard
{
	/// <summary>
	/// Shows one step (a page control) at a time above Back, Next and Cancel buttons. Next on the last
	/// step reads "Finish" and raises Finished; Cancel raises Cancelled. Leaving a step raises
	/// PreStepChanged (which may cancel the move), arriving on one raises StepChanged.
	/// </summary>
	public class Wizard : CaldeviaUserControl
	{
		private readonly List<Control> _steps = new List<Control>();
		private readonly CaldeviaPanel _pagePanel = new CaldeviaPanel();
		private readonly CaldeviaLabel _titleLabel = new CaldeviaLabel();
		private readonly CaldeviaButton _backButton = new CaldeviaButton();
		private readonly CaldeviaButton _nextButton = new CaldeviaButton();
		private readonly CaldeviaButton _cancelButton = new CaldeviaButton();
		private readonly List<string> _titles = new List<string>();
		private string _nextText = "Next >";
		private string _finishText = "Finish";
		private int _current = -1;

		public event EventHandler<PreStepChangedEventArgs> PreStepChanged;
		public event EventHandler<StepChangedEventArgs> StepChanged;
		public event EventHandler Finished;
		public event EventHandler Cancelled;

		public Wizard()
		{
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft, BackColor = Color.Transparent };
			_cancelButton.Text = "Cancel";
			_backButton.Text = "< Back";
			_nextButton.Text = _nextText;
			foreach (var b in new[] { _cancelButton, _nextButton, _backButton })
			{
				b.Size = new Size(90, 26);
				buttons.Controls.Add(b);
			}
			_titleLabel.Dock = DockStyle.Top;
			_titleLabel.Height = 24;
			_pagePanel.Dock = DockStyle.Fill;
			Controls.Add(_pagePanel);
			Controls.Add(_titleLabel);
			Controls.Add(buttons);

			_backButton.Click += delegate { Move(StepDirection.Prev); };
			_nextButton.Click += delegate { Move(StepDirection.Next); };
			_cancelButton.Click += delegate { OnCancelled(EventArgs.Empty); };
		}

		/// <summary>Adds a step after the last one.</summary>
		public void AddStep(Control page, string title)
		{
			page.Dock = DockStyle.Fill;
			page.Visible = false;
			_steps.Add(page);
			_titles.Add(title);
			_pagePanel.Controls.Add(page);
		}

		public int StepCount { get { return _steps.Count; } }

		/// <summary>The step shown (0, 1, 2, ...).</summary>
		public uint CurrentStep { get { return _current < 0 ? 0u : (uint)_current; } }

		public Control CurrentPage { get { return _current < 0 ? null : _steps[_current]; } }

		public bool BackButtonEnabled
		{
			get { return _backButton.Enabled; }
			set { _backButton.Enabled = value; }
		}

		public bool NextButtonEnabled
		{
			get { return _nextButton.Enabled; }
			set { _nextButton.Enabled = value; }
		}

		public bool CancelButtonEnabled
		{
			get { return _cancelButton.Enabled; }
			set { _cancelButton.Enabled = value; }
		}

		/// <summary>The text of the Next button on every step but the last.</summary>
		public string NextButtonText
		{
			get { return _nextText; }
			set { _nextText = value; UpdateButtons(); }
		}

		/// <summary>The text of the Next button on the last step.</summary>
		public string FinishButtonText
		{
			get { return _finishText; }
			set { _finishText = value; UpdateButtons(); }
		}

		/// <summary>Shows the first step (raising StepChanged for it).</summary>
		public void Restart()
		{
			if (_steps.Count == 0)
				return;
			ShowStep(0);
			OnStepChanged(new StepChangedEventArgs(0, StepDirection.Next));
		}

		/// <summary>Moves one step in the given direction, as the Back and Next buttons do.</summary>
		public void Move(StepDirection direction)
		{
			if (_current < 0)
				return;
			var pre = new PreStepChangedEventArgs((uint)_current, direction);
			OnPreStepChanged(pre);
			if (pre.Cancel)
				return;

			int target = _current + (direction == StepDirection.Next ? 1 : -1);
			if (target >= _steps.Count)
			{
				OnFinished(EventArgs.Empty);
				return;
			}
			if (target < 0)
				return;
			ShowStep(target);
			OnStepChanged(new StepChangedEventArgs((uint)target, direction));
		}

		private void ShowStep(int index)
		{
			if (_current >= 0)
				_steps[_current].Visible = false;
			_current = index;
			_steps[index].Visible = true;
			_titleLabel.Text = _titles[index];
			_backButton.Enabled = index > 0;
			_nextButton.Enabled = true;
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			_nextButton.Text = (_current == _steps.Count - 1) ? _finishText : _nextText;
		}

		protected virtual void OnPreStepChanged(PreStepChangedEventArgs e)
		{
			var handler = PreStepChanged;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnStepChanged(StepChangedEventArgs e)
		{
			var handler = StepChanged;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnFinished(EventArgs e)
		{
			var handler = Finished;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnCancelled(EventArgs e)
		{
			var handler = Cancelled;
			if (handler != null)
				handler(this, e);
		}
	}
}
