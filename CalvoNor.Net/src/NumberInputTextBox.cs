/*
 * A WinForms text box that holds a number in default units and shows it converted into the current
 * unit system by a UnitSystemManager taken from the host form. Editing starts when the box gains
 * focus, which records the text as a baseline. On Enter, on losing focus, or when a parent input
 * container requests validation, TakeoverInput parses the changed text, converts it, checks the
 * range and an optional ExtendedInputValidation handler, then stores the value and raises
 * ValueChanged. A rejected input shows an error box and re-renders the stored value. UpdateText
 * does nothing until OnHandleCreated has fetched the manager.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using System.Threading;

namespace CalvoNor.Net
{
	/// <summary>
	/// TextBox for input/display of number values. Supports unit conversion.
	/// </summary>
	internal class NumberInputTextBox : TextBox
	{
		/// <summary>
		/// Signatur delegates for callbacks to generate extended ERROR message.
		/// </summary>
		/// <param name="sender">Sender of request</param>
		/// <param name="inputValue">current input value in default units</param>
		/// <returns>Extended message</returns>
		public delegate string ExtendedErrorMessageDelegate(object sender, double inputValue);

		/// <summary>
		/// Describes the input error type 
		/// </summary>
		private enum InputErrorType
		{
			/// <summary>
			/// Selects the message ShowInputErrorBox builds: InvalidNumber gets the not-a-number
			/// text, and the other two also list the minimum and maximum.
			/// </summary>
			InvalidNumber,
			NumberToSmall,
			NumberToLarge,
		}

		// default number format (digit after decimal point)
		private int m_Precision;

		//Unit Type of the text box
		private PhysicalQuantityType? m_PhysicalQuantityType;

		// Constraints on the number input
		private double m_MinValue;
		/// <summary>
		/// When the minimum equals the maximum (both 0 by default), TakeoverInput and
		/// SetMinMaxValue apply no range check.
		/// </summary>
		private double m_MaxValue;

		/// <summary>
		/// Stays false until a value is set or input is accepted; while it is false, UpdateText
		/// blanks the text and ValueOrNull returns null.
		/// </summary>
		private bool m_IsValid = false;

		/// <summary>
		/// Kept in default units; GetDisplayText converts it into the current unit for display.
		/// </summary>
		private double m_Value = double.MinValue;

		/// <summary>
		/// True only between gaining and losing focus; outside that window TakeoverInput only
		/// reports the current validity.
		/// </summary>
		private bool m_InEditing = false;
		/// <summary>
		/// Baseline text: if the text still equals it, TakeoverInput skips parsing.
		/// </summary>
		private string m_TextBeforeEditing = null;
		/// <summary>
		/// Passed to the manager's conversion as extra decimals; the plain GetFormat path without a
		/// unit type ignores it.
		/// </summary>
		private int m_ExtraPrecision;

		/// <summary>
		/// Fetched from the form in OnHandleCreated; while it is null, UpdateText leaves the text
		/// alone.
		/// </summary>
		private UnitSystemManager m_UnitSystemManager;
		private WinpolyForm.WinpolyToolTip m_ToolTip;

		public NumberInputTextBox()
		{
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (m_UnitSystemManager != null)
			{
				// Removes the handler so the manager's event no longer refers to this disposed
				// control.
				m_UnitSystemManager.PropertyChanged -= UnitSystemManager_PropertyChanged;
			}
		}

		[DefaultValue(null)]
		public PhysicalQuantityType? PhysicalQuantityType
		{
			get
			{
				return m_PhysicalQuantityType;
			}
			set
			{
				// avoid unnecessary refresh
				if (m_PhysicalQuantityType != value)
				{
					// Only the display unit changes; the stored default-unit value is re-rendered,
					// not converted.
					m_PhysicalQuantityType = value;
					UpdateText();
					UpdateToolTip();
				}
			}
		}

        [Browsable(false)]
		public bool IsValid
		{
			get
			{
				return m_IsValid;
			}
		}

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(null)]
		public double Value
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				double oldValue = m_Value;
				bool oldIsValid = m_IsValid;

				m_Value = value;
				m_IsValid = true;

				// ValueChanged fires only when the value or validity changes; setting 5 on a valid
				// 5 raises nothing but still rewrites the text.
				if (oldValue != m_Value
					|| oldIsValid != m_IsValid)
				{
					OnValueChanged();
				}

				UpdateText();

				// initiate editing (even if is invalid, otherwise TakeoverInput will not work)
				if (this.Focused)
				{
					// Makes the new text the editing baseline, so a later TakeoverInput sees it as
					// unchanged and does not re-parse it.
					m_TextBeforeEditing = this.Text;
					this.SelectAll();
				}
			}
		}

		/// <summary>
		/// Provides the value. Is NULL if control is invalid.
		/// </summary>
		public double? ValueOrNull
		{
			get
			{
				if (m_IsValid)
				{
					return m_Value;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (value == null)
				{
					// Clearing marks the control invalid and raises ValueChanged only when it was
					// valid before; m_Value and the text are not touched.
					if (m_IsValid)
					{
						m_IsValid = false;
						OnValueChanged();
					}
				}
				else
				{
					Value = (double)value;
				}
			}
		}


		[Browsable(true)]
		[DefaultValue(false)]
		public bool IsToolTipDisabled
		{
			get;
			set;
		}

		[Browsable(true)]
		public double MinValue
		{
			get
			{
				return m_MinValue;
			}
			set
			{
				m_MinValue = value;
				UpdateToolTip();

				// update value to matching range
				if (m_IsValid && m_Value < m_MinValue)
				{
					m_Value = m_MinValue;
					UpdateText();
					OnValueChanged();
				}
			}
		}

		[Browsable(true)]
		[DefaultValue(0)]
		public int ExtraPrecision
		{
			get
			{
            	return m_ExtraPrecision;
			}
			set
			{
				if (m_ExtraPrecision != value)
				{
					m_ExtraPrecision = value;
					UpdateText();
					UpdateToolTip();
				}
			}
		}
		
		[Browsable(true)]
		public double MaxValue
		{
			get
			{
				return m_MaxValue;
			}
			set
			{
				m_MaxValue = value;
				UpdateToolTip();

				// update value to matching range
				if (m_IsValid && m_Value > m_MaxValue)
				{
					m_Value = m_MaxValue;
					UpdateText();
					OnValueChanged();
				}
			}
		}

		public void SetMinMaxValue(double min, double max)
		{
			// Both bounds are set before clamping. For example, a value of 12 with (0, 10) becomes
			// 10 and raises one ValueChanged; with min equal to max there is no clamping.
			m_MinValue = min;
			m_MaxValue = max;

			// update value to matching range
			if (m_IsValid && min != max)
			{

				// value is to small
				if (m_Value < m_MinValue)
				{
					m_Value = m_MinValue;
					UpdateText();
					OnValueChanged();
				}

				// value is to large
				if (m_Value > m_MaxValue)
				{
					m_Value = m_MaxValue;
					UpdateText();
					OnValueChanged();
				}
			}

			UpdateToolTip();
		}

		public int Precision
		{
			get
			{
				return m_Precision;
			}
			set
			{
				m_Precision = value;
			}
		}

		private void UpdateToolTip()
		{
			// Does nothing before RegisterToolTip has set the tooltip, or while tooltips are
			// disabled.
			if (m_ToolTip != null && !IsToolTipDisabled)
			{
				// Both bounds zero means no range, so the tooltip is removed; otherwise it lists
				// both bounds in the current unit.
				if (MinValue != 0 || MaxValue != 0)
				{
					string message = TextService.Get("Allgemein.Eingabefehler.Minimum") + " " + GetDisplayText(MinValue) + "\n";
					message += (TextService.Get("Allgemein.Eingabefehler.Maximum") + " " + GetDisplayText(MaxValue));
					m_ToolTip.SetToolTip(this, message);
				}
				else
				{
					m_ToolTip.SetToolTip(this, null);
				}
			}
			
		}

		private void RegisterToolTip()
		{
			// The host form must be a WinpolyForm, or the cast throws; its TextsApplied event
			// refreshes the tooltip texts.
			WinpolyForm form = (WinpolyForm)FindForm();
			m_ToolTip = form.ToolTip;
			form.TextsApplied += delegate(object sender, EventArgs args)
			{
				UpdateToolTip();
			};
		}

		#region event handler

		/// <summary>Is called when the input might take over. Validates ande suppress if invalid.</summary>
		private void inputContainer_RequestValidation(object sender, RequestValidationEventArgs args)
		{
			// Only the focused box takes over its input; a failed takeover cancels the request,
			// and a request that is already canceled is left as it is.
			if (!args.IsCanceled && this.Focused)
			{
				bool isSuccess = TakeoverInput();
				args.IsCanceled = !isSuccess;
			}
		}

		public event EventHandler<ExtendedInputValidationEventArgs> ExtendedInputValidation;
		public event EventHandler ValueChanged;

        public event ExtendedErrorMessageDelegate ExtendedErrorMessageEvent;
		#endregion event handling

		#region base class event handling

        public void SetInvalid()
        {
            // Only a valid control changes: the value resets to 0, the text blanks and
            // ValueChanged fires.
            if (m_IsValid)
            {
                m_IsValid = false;
                m_Value = 0;

                UpdateText();
                OnValueChanged();
            }
        }

		/// <summary>Initiate editing</summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			m_TextBeforeEditing = this.Text;
			m_InEditing = true;
		}

		/// <summary>Finilyze editing</summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);

			// The text is captured before TakeoverInput, because TakeoverInput re-renders it.
			bool isChanged = (this.Text != m_TextBeforeEditing);
			string textBefore = this.Text;
			bool isSuccess = TakeoverInput();

			// fix focus issue: set focus after display of error this (otherwise the control is invalid while dislay the error message)
			if (isChanged && !isSuccess && !string.IsNullOrEmpty(textBefore))
			{
                this.BeginInvoke(new ThreadStart(ResetFocus));
			}

			// Cleared after the takeover, because TakeoverInput needs m_InEditing to be true.
			m_InEditing = false;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// assume designer is not hosted and form is set
			if (!UIUtilities.IsDesignerHosted(this))
			{
				Form form = this.FindForm();
				IUnitSystemMangerSupport formSupport = (IUnitSystemMangerSupport)form;

				m_UnitSystemManager = formSupport.UnitSystemManager;

				if (m_UnitSystemManager == null)
				{
					// implement IUnitSystemMangerSupport in form
					throw new NotSupportedException();
				}

				m_UnitSystemManager.PropertyChanged += UnitSystemManager_PropertyChanged;

				RegisterToolTip();
				UpdateToolTip();

				// register on parent InputContainer
				IInputContainer inputContainer = null;
				// Walks up the parent chain and subscribes only to the nearest IInputContainer.
				for (Control parent = this.Parent; parent != null; parent = parent.Parent)
				{
					inputContainer = parent as IInputContainer;

					if (inputContainer != null)
					{
						break;
					}
				}

				if (inputContainer != null)
				{
					inputContainer.RequestValidation += inputContainer_RequestValidation;
				}

				// First render, now that the manager is available.
				UpdateText();
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// Both comparisons test Keys.Return, so only Enter triggers a takeover.
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return) // ENTER
			{
				bool isSuccess = TakeoverInput();
				if (isSuccess)
				{
					// An accepted input becomes the new baseline, so a following focus loss does
					// not parse the same text again.
					m_TextBeforeEditing = this.Text;
				}

				// fix beep issue
				e.SuppressKeyPress = true;
				e.Handled = true;
			}
		}
		#endregion base class event handling

		#region private methods

		/// <summary>
		///  Gets the default/internally used value for the input value
		/// </summary>
		private double GetDefaultValue(double inputValue)
		{
			if (m_PhysicalQuantityType == null)
			{
				return inputValue;
			}

			// Converts the number typed in the current display unit into default units.
			double defaultValue = m_UnitSystemManager.ConvertToDefault(m_PhysicalQuantityType.Value, inputValue);
			return defaultValue;
		}

		/// <summary>
		///  Gets the text representation in the current unit system for the value in default units
		/// </summary>
		private string GetDisplayText(double defaultValue)
		{
			if (m_PhysicalQuantityType == null)
			{
				// Without a unit type, the number is formatted with GetFormat in the current
				// culture.
				return defaultValue.ToString(GetFormat(), CultureInfo.CurrentCulture);
			}

			string displayText = m_UnitSystemManager.ConvertToDisplayText(m_PhysicalQuantityType.Value, defaultValue, false, m_ExtraPrecision, null);
			return displayText;
		}

		/// <summary>
		/// Returns whether the control holds a valid value after the attempt.
		/// </summary>
		private bool TakeoverInput()
		{
			if (!m_InEditing)
			{
				return IsValid;
			}

			if (m_TextBeforeEditing == this.Text)
			{
				return IsValid;
			}

			// handle empty string
			if (String.IsNullOrEmpty(this.Text))
			{
				// Empty text invalidates silently, with no error box, and keeps the old m_Value.
				m_IsValid = false;
				OnValueChanged();
				return false;
			}

			double inputValue;
			// NumberStyles.Any also accepts thousands separators, exponents, currency symbols and
			// parentheses in the current culture. On failure the typed text is replaced by the
			// stored value.
			if (!double.TryParse(this.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out inputValue))
			{
				ShowInputErrorBox(InputErrorType.InvalidNumber);
				UpdateText();
				return false;
			}

			double defaultValue = GetDefaultValue(inputValue);

			// The range is checked on the converted value; with min 0 and max 10, an input of 12
			// gives NumberToLarge.
			if (m_MinValue != m_MaxValue)
			{
				// check constraint
				InputErrorType? inputErrorType = null;

				if (defaultValue < m_MinValue)
				{
					inputErrorType = InputErrorType.NumberToSmall;
				}
				else
				{
					if (defaultValue > m_MaxValue)
					{
						inputErrorType = InputErrorType.NumberToLarge;
					}
				}

				if (inputErrorType != null)
				{
					ShowInputErrorBox((InputErrorType)inputErrorType);
					UpdateText();

					return false;
				}
			}

			// The handler may reject the input, in which case the text is reset and this control
			// shows no box, or it may replace the value through ModifiedNewValue.
			if (ExtendedInputValidation != null)
			{
				ExtendedInputValidationEventArgs args = new ExtendedInputValidationEventArgs(defaultValue);

				// check constraint
				ExtendedInputValidation(this, args);

				if (!args.IsValid)
				{
					UpdateText();

					return false;
				}
				else
				{
					if (args.ModifiedNewValue != null)
					{
						defaultValue = (double)args.ModifiedNewValue;
					}
				}
			}

			// Re-rendering normalises the text; with Precision 2, no unit type and an en-US
			// culture, "3.5" becomes "3.50".
			m_Value = defaultValue;
			m_IsValid = true;

			OnValueChanged();
			UpdateText();

			return true;
		}

		public void ShowMissingNumberTextBox()
		{
		    string title = TextService.Get("Allgemein.Eingabefehler.Titel");
		    string message = TextService.Get("Allgemein.Eingabefehler.KeineZahl");
			MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		///  Shows input mismatch error dialog
		/// </summary>
		private void ShowInputErrorBox(InputErrorType inputErrorType)
		{
			string title, message;

			if (inputErrorType == InputErrorType.InvalidNumber)
			{
				title = TextService.Get("Allgemein.Eingabefehler.Titel");
				message = TextService.Get("Allgemein.Eingabefehler.KeineZahl");
			}
			else
			{
				title = TextService.Get("Allgemein.Eingabefehler.Titel");

				// Chooses the too-small or too-large text, then adds both bounds in the current
				// unit.
				message =
				(inputErrorType == InputErrorType.NumberToSmall ? TextService.Get("Fehlermeldungen.ZuKlein") : TextService.Get("Fehlermeldungen.ZuGross"))
				+ "\n";

				message = message + TextService.Get("Allgemein.Eingabefehler.Minimum") + " " + GetDisplayText(m_MinValue)+"\n";

				message = message + TextService.Get("Allgemein.Eingabefehler.Maximum") + " " + GetDisplayText(m_MaxValue);

                if (ExtendedErrorMessageEvent != null)
                {
                    string extendedMessage = null;
                    // The handler receives m_Value, the value stored before this input, not the
                    // rejected number.
                    extendedMessage = ExtendedErrorMessageEvent(this, m_Value);

                    if (!string.IsNullOrEmpty(extendedMessage))
                    {
                        message += Environment.NewLine;
                        message += Environment.NewLine;
                        message += extendedMessage;
                    }
                }
			}

			MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		private void OnValueChanged()
		{
			if (ValueChanged != null)
			{
				ValueChanged(this, EventArgs.Empty);
			}
		}

		private string GetFormat()
		{
			// Precision 0 gives "0"; otherwise "0." is padded to 2 + Precision characters, so
			// Precision 3 gives "0.000".
			if (m_Precision == 0)
			{
				return "0";
			}
			else
			{
				return "0.".PadRight(2 + this.Precision, '0');
			}
		}

		private void UnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a change of the UnitSystem property re-renders the text and the tooltip.
			if (e.PropertyName == "UnitSystem")
			{
				UpdateText();
				UpdateToolTip();
			}
		}

		/// <summary>
		/// Updates the Displayed Text 
		/// </summary>
		private void UpdateText()
		{
			if (m_UnitSystemManager == null)
			{
				return;
			}

			// An invalid control shows empty text, whatever m_Value holds.
			if (!m_IsValid)
			{
				this.Text = null;
			}
			else
			{
				this.Text = GetDisplayText(m_Value);
			}
		}

        /// <summary>
        /// Weiteer Ansatz um Focusproblem der Textbox zu lösen
        /// </summary>
        private void ResetFocus()
        {
            // Runs later through BeginInvoke from OnLostFocus.
            this.Focus();
        }
		#endregion priavi methods
	}
}
