/*
 * Handles the control events of the communication view. Selecting an interface in the list fills
 * the configuration details and the IO property controls, which are placed in pnlConfiguration.
 * Changing the interface or radio type first asks for a default port setup through
 * OnDefaultPortSetupRequest, then writes it into the selected properties object and rebuilds the
 * property controls. Check-box events record each pending enable or disable in _checkedItems and
 * _uncheckedItems and then call Enable or Disable on the item. SelectedInterface, read from the
 * list selection, is the state most handlers share, together with the _ioListCurrExpanded flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Taltezo.ClientConfiguration.Windowed.Message;
using Taltezo.ClientConfiguration.Windowed.Extensions;

using Taltezo.Services.Utils;
using Taltezo.UI.Forms;
using Taltezo.UI.Controls;

using Taltezo.ClientConfiguration.Properties;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.Presentation.Common;
using Taltezo.HmiLib.Message.Data;
using Taltezo.HmiLib.Network;

using PortSetup = Taltezo.HmiLib.Network.PortSetup;
using SerialPortSetup = Taltezo.HmiLib.Network.SerialPortSetup;
using AnalogPortSetup = Taltezo.HmiLib.Network.AnalogPortSetup;
using UdpPortSetup = Taltezo.HmiLib.Network.UdpPortSetup;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation {

	public partial class CommunicationView : BaseView, ICommunicationView, ISubView {
		#region -- Control events --

		/// <summary>
		/// Collapses the IO list so the details area has room, then adds the property control that
		/// matches the current type. The telegram controls are chosen from the first three
		/// lowercased characters of the interface name, or the whole lowercased name if it has two
		/// characters or fewer.
		/// </summary>
		private void configurationDetails_ConfigurationDetailsExpanded(object sender, System.EventArgs e) {
			IoListExpand(false);

			if(_configurationDetails.Type.Value == InterfaceType.Serial) {
				pnlConfiguration.Controls.Add(_serialProperties);
			} else if(_configurationDetails.Type.Value == InterfaceType.Ethernet) {
				pnlConfiguration.Controls.Add(_ethernetProperties);
			} else if(_configurationDetails.Type.Value == InterfaceType.Analog) {
				pnlConfiguration.Controls.Add(_analogProperties);
			}

			// Worked values: "Telegram Out" gives "tel", "DP" gives "dp", and "DPU" gives "dpu".
			// So the "dp" case matches only a name that is exactly two characters long, and an
			// empty name falls to default.
			string cmpString = _configurationDetails.Interface.Length > 2 ? _configurationDetails.Interface.ToLower().Substring(0, 3) : _configurationDetails.Interface.ToLower();
			switch(cmpString) {
				case "tel":
					pnlConfiguration.Controls.Add(_telegramOutControl);
					break;
				case "dp":
					pnlConfiguration.Controls.Add(_telegramInControl);
					break;
				default:
					break;
			}	
		}

		/// <summary>
		/// Reverses the expanded handler by restoring the full IO list and removing every detail
		/// control that may have been added. Removing a control that is not in the collection has
		/// no effect, so the whole list can be removed without checking which controls are present.
		/// </summary>
		protected virtual void OnConfigurationDetailsCollapsed(object sender, EventArgs e) {
			IoListExpand(true);

			pnlConfiguration.Controls.Remove(_serialProperties);
			pnlConfiguration.Controls.Remove(_ethernetProperties);
			pnlConfiguration.Controls.Remove(_analogProperties);
			pnlConfiguration.Controls.Remove(_telegramInControl);
			pnlConfiguration.Controls.Remove(_telegramOutControl);
			pnlConfiguration.Controls.Remove(_dgnssControl);
			pnlConfiguration.Controls.Remove(_seapathAnalogControl);
			pnlConfiguration.Controls.Remove(_nmeaControl);
			pnlConfiguration.Controls.Remove(_motionControl);
			pnlConfiguration.Controls.Remove(_seapathControl);
			pnlConfiguration.Controls.Remove(_dgps464Control);
            pnlConfiguration.Controls.Remove(_propSensorControl);
		}

		/// <summary>
		/// Runs when the user picks a new interface type. The default setup is requested before the
		/// switch because every branch may assign arguments.Setup.
		/// </summary>
		private void configurationDetails_SelectedTypeChanged(object sender, InterfaceTypeChangedEventArgs e) {
			SharedProperties selectedClass = SelectedInterface;
			DefaultPortSetupRequestEventArgs arguments = new DefaultPortSetupRequestEventArgs(e.Type, selectedClass);
			OnDefaultPortSetupRequest(arguments);

			// In each concrete type branch, an interface that already has the chosen type keeps
			// its existing setup unless that setup IsNone. A change of type always overwrites both
			// the setup and IOType. Every branch that assigns a setup also clears
			// IsUndefinedPortSetup, which makes the item valid for enabling in
			// inputOutputList_ItemCheck.
			switch(e.Type) {
				case InterfaceType.Serial:
					if(selectedClass.IOType == InterfaceType.Serial) {
						if(selectedClass.PortSetup.Value.IsNone) {
							selectedClass.PortSetup.Value = arguments.Setup;
							selectedClass.IsUndefinedPortSetup = false;
						}
					} else {
						selectedClass.PortSetup.Value = arguments.Setup;
						selectedClass.IOType = InterfaceType.Serial;
						selectedClass.IsUndefinedPortSetup = false;
					}
					break;
				case InterfaceType.Ethernet:
					if(selectedClass.IOType == InterfaceType.Ethernet) {
						if(selectedClass.PortSetup.Value.IsNone) {
							selectedClass.PortSetup.Value = arguments.Setup;
							selectedClass.IsUndefinedPortSetup = false;
						}
					} else {
						selectedClass.PortSetup.Value = arguments.Setup;
						selectedClass.IOType = InterfaceType.Ethernet;
						selectedClass.IsUndefinedPortSetup = false;
					}
					break;
				case InterfaceType.Analog:
					if(selectedClass.IOType == InterfaceType.Analog) {
						if(selectedClass.PortSetup.Value.IsNone) {
							selectedClass.PortSetup.Value = arguments.Setup;
							selectedClass.IsUndefinedPortSetup = false;
						}
					} else {
						selectedClass.PortSetup.Value = arguments.Setup;
						selectedClass.IOType = InterfaceType.Analog;
						selectedClass.IsUndefinedPortSetup = false;
					}
					break;
				default:
					// The default branch checks the opposite condition: an Undefined interface has
					// its setup replaced only when the setup is not None.
					if(selectedClass.IOType == InterfaceType.Undefined) {
						if(!selectedClass.PortSetup.Value.IsNone) {
							selectedClass.PortSetup.Value = arguments.Setup;
							selectedClass.IsUndefinedPortSetup = false;
						}
					} else {
						selectedClass.PortSetup.Value = arguments.Setup;
						selectedClass.IOType = InterfaceType.Undefined;
						selectedClass.IsUndefinedPortSetup = false;
					}
					break;

			}

			// The controls are rebuilt from e.Type and from the setup that may have just been
			// replaced, so the displayed fields always match the stored object.
			InitializeIOProperties(e.Type, selectedClass, selectedClass.PortSetup.Value);
		}

		/// <summary>
		/// Works like configurationDetails_SelectedTypeChanged, but for the DGPS464 radio inside a
		/// selected DGNSS interface. Does nothing when the selection is not DgnssProperties.
		/// </summary>
		private void OnDgps464SelectedTypeChanged(object sender, InterfaceTypeChangedEventArgs e) {
			if(SelectedInterface is DgnssProperties) {

				DgnssProperties selectedClass = SelectedInterface as DgnssProperties;
				Dgps464Properties radioClass = selectedClass.Radio;
				// The current interface type of the radio is derived from radioClass.Type, not
				// from its IOType. Because of this, a change of type updates both fields so they
				// stay consistent.
				InterfaceType radioInterfaceType = Dgps464Properties.FindDgps464RadioInterfaceType(radioClass.Type);

				DefaultPortSetupRequestEventArgs arguments = new DefaultPortSetupRequestEventArgs(e.Type, radioClass);
				OnDefaultPortSetupRequest(arguments);

				// This switch has no Analog case, so choosing Analog takes the default branch and
				// makes the radio Undefined. Unlike the main handler, it does not touch
				// IsUndefinedPortSetup.
				switch(e.Type) {
					case InterfaceType.Serial:
						if(radioInterfaceType == InterfaceType.Serial) {
							if(radioClass.PortSetup.Value.IsNone) {
								radioClass.PortSetup.Value = arguments.Setup;
							}
						} else {
							radioClass.PortSetup.Value = arguments.Setup;
							radioClass.IOType = InterfaceType.Serial;
							radioClass.Type = Dgps464Properties.RadioTypeFromInterfaceType(InterfaceType.Serial);
						}
						break;
					case InterfaceType.Ethernet:
						if(radioInterfaceType == InterfaceType.Ethernet) {
							if(radioClass.PortSetup.Value.IsNone) {
								radioClass.PortSetup.Value = arguments.Setup;
							}
						} else {
							radioClass.PortSetup.Value = arguments.Setup;
							radioClass.IOType = InterfaceType.Ethernet;
							radioClass.Type = Dgps464Properties.RadioTypeFromInterfaceType(InterfaceType.Ethernet);
						}
						break;
					default:
						if(radioInterfaceType == InterfaceType.Undefined) {
							if(!radioClass.PortSetup.Value.IsNone) {
								radioClass.PortSetup.Value = arguments.Setup;
							}
						} else {
							radioClass.PortSetup.Value = arguments.Setup;
							radioClass.IOType = InterfaceType.Undefined;
							radioClass.Type = Dgps464Properties.RadioTypeFromInterfaceType(InterfaceType.Undefined);
						}
						break;

				}
				// Refreshes both the DGNSS detail controls and the radio's row in the list,
				// because the radio has its own row.
				InitializeDgnssDetailProperties(selectedClass);
				PopulateListRow(selectedClass.Radio);
			}

		}

		private void OnDgnssSupplierChanged(object sender, ConfigurationPropertiesChangedEventArgs e) {
			var selectedClass = SelectedInterface as DgnssProperties;
			if(selectedClass != null) {
				InitializeDgnssDetailProperties(selectedClass);
			}
		}

		/// <summary>
		/// Shows the DGPS464 control only when the DGNSS source is DGPS464. The event is raised
		/// even when the selection is not DGNSS, and in that case the arguments carry null.
		/// </summary>
		private void OnDgnssInterfaceChanged(object sender, System.EventArgs e) {
			var selectedClass = SelectedInterface as DgnssProperties;
			if(selectedClass != null) {
				InitializeDgnssDetailProperties(selectedClass);

				_dgps464Control.Visible = selectedClass.Source.Value == DgnssProperties.EDGNSSSource.DGPS464;
			}

			if(Dgnss_InterfaceChanged != null) {
				Dgnss_InterfaceChanged(this, new DgnssInterfaceChangedEventArgs(selectedClass));
			}
		}
		/// <summary>
		/// Passes the DGNSS selection, or null, to Dgnss_FormatChanged subscribers without updating
		/// any controls itself.
		/// </summary>
		private void OnDgnssFormatChanged(object sender, System.EventArgs e) {
			var selectedClass = SelectedInterface as DgnssProperties;
			if(Dgnss_FormatChanged != null) {
				Dgnss_FormatChanged(this, new DgnssFormatChangedEventArgs(selectedClass));
			}
		}


		/// <summary>
		/// The Tag of the first selected list item, cast to SharedProperties. It is null when
		/// nothing is selected or when the Tag has another type.
		/// </summary>
		protected SharedProperties SelectedInterface {
			get {
				return inputOutputList.interfaceList.SelectedItems.Count > 0 ? inputOutputList.interfaceList.SelectedItems[0].Tag as SharedProperties : null;
			}
		}

		/// <summary>
		/// Fires after a check box has changed state; inputOutputList_ItemCheck has already updated
		/// the pending sets. When Disable or Enable refuses, the check mark is reverted and the
		/// returned message is shown.
		/// </summary>
		private void inputOutputList_ItemChecked(object sender, ItemCheckedEventArgs e) {
			string message;
			if(!e.Item.Checked) {
				// The index was moved out of _checkedItems by ItemCheck, so this condition holds
				// for a normal uncheck and the disable is attempted.
				if(!_checkedItems.Contains(e.Item.Index)) {
					bool itemDisabled = DisableItem(_interfaceList[e.Item.Index], out message);

					if(!itemDisabled) {
						// Setting Checked again raises the check events again before the return.
						e.Item.Checked = true;
						CaldeviaMessageBox.Show(message, "Unable to disable item", MessageButtons.OK, MessageIcons.Warning);
						return;
					}
				}
			} else if(e.Item.Checked) {
				if(!_uncheckedItems.Contains(e.Item.Index)) {
					bool itemEnabled = EnableItem(_interfaceList[e.Item.Index], out message);

					if(!itemEnabled) {
						e.Item.Checked = false;
						CaldeviaMessageBox.Show(message, "Unable to enable item", MessageButtons.OK, MessageIcons.Warning);
					}
				}
			}
		}

		/// <summary>
		/// Fires before the check state changes, so it can veto the change by writing e.NewValue.
		/// Read-only items keep their current state in both directions. An invalid item cannot be
		/// checked, and the user is told why. Otherwise the index moves between the two pending
		/// sets, so it is held in at most one of them.
		/// </summary>
		private void inputOutputList_ItemCheck(object sender, ItemCheckEventArgs e) {
			if(e.NewValue == CheckState.Unchecked) { //Signal Disable
				if(_interfaceList[e.Index].ReadOnlyPortSetup) { //ReadOnly Element: Do not allow to disable readonlyPortsetups
					e.NewValue = e.CurrentValue;
					return;
				}
				if(!_uncheckedItems.Contains(e.Index)) { //Not already registered to be disabled
					_checkedItems.Remove(e.Index);
					_uncheckedItems.Add(e.Index);
				}
			} else if(e.NewValue == CheckState.Checked && !_checkedItems.Contains(e.Index)) {//Signal Enable
				if(_interfaceList[e.Index].ReadOnlyPortSetup) { //ReadOnly Element: Do not allow to enable readonlyPortsetups
					e.NewValue = e.CurrentValue;
					return;
				}
				if(this.IsInvalid(e.Index)) { //Invalid data element
					e.NewValue = CheckState.Unchecked;
					CaldeviaMessageBox.Show("The settings used for the interface are invalid. Please correct before enabling", "Invalid settings", MessageButtons.OK, MessageIcons.Information);
					return;
				}
				if(!_checkedItems.Contains(e.Index)) { //Not already registered to be enabled
					_uncheckedItems.Remove(e.Index);
					_checkedItems.Add(e.Index);
				}
			}
		}

		private bool IsInvalid(int p) {
			return IsInvalid(_interfaceList[p]);
		}

		/// <summary>
		/// An interface counts as invalid only when its port setup is marked undefined. The
		/// type-change handlers clear that flag whenever they assign a setup.
		/// </summary>
		protected static bool IsInvalid(ISharedProperties candidate) {
			return candidate.IsUndefinedPortSetup;
		}

		/// <summary>
		/// Returns true with an empty message when the item is already enabled, so callers treat
		/// that case as a success. On a successful enable, the detail controls are rebuilt only if
		/// the item is the one shown. For a DGPS464 radio, the DGNSS details of its Link are
		/// rebuilt only if that Link is the one shown. In every success case, the list row is
		/// refreshed and InterfaceEnableChanged is raised with true.
		/// </summary>
		private bool EnableItem(SharedProperties selectedClass, out string message) {

			bool didEnable = true;
			message = string.Empty;
			if(selectedClass.IsDisabled) {
				didEnable = selectedClass.Enable(out message);
				if(didEnable) {
					if(ReferenceEquals(SelectedInterface, selectedClass)) {
						InitializeIOProperties(_configurationDetails.Type.Value, selectedClass, selectedClass.PortSetup.Value);
					}
					if(selectedClass is Dgps464Properties) {
						var myclass = selectedClass as Dgps464Properties;
						if(ReferenceEquals(SelectedInterface, myclass.Link)) {
							InitializeDgnssDetailProperties(myclass.Link);
						}
					}
					RefreshListItem(selectedClass);
					OnInterfaceEnableChanged(new InterfaceEnableChangedEventArgs(selectedClass, true));
				}
			}
			return didEnable;
		}

		/// <summary>
		/// Returns true without acting when the item is already disabled or its port setup is
		/// undefined. A real disable refreshes the shown controls and the list row and raises
		/// InterfaceEnableChanged with false.
		/// </summary>
		private bool DisableItem(SharedProperties selectedClass, out string message) {

			bool didDisable = true;
			message = string.Empty;

			if(!selectedClass.IsDisabled && !selectedClass.IsUndefinedPortSetup) {
				didDisable = selectedClass.Disable(out message);
				if(didDisable) {
					if(ReferenceEquals(SelectedInterface, selectedClass)) {
						InitializeIOProperties(_configurationDetails.Type.Value, selectedClass, selectedClass.PortSetup.Value);
					}
					RefreshListItem(selectedClass);
					OnInterfaceEnableChanged(new InterfaceEnableChangedEventArgs(selectedClass, false));
				}
			}
			return didDisable;
		}

		/// <summary>
		/// Clicking an item that is already selected toggles the IO list expansion. A new selection
		/// always collapses the list so the details can be shown.
		/// </summary>
		private void inputOutputList_InterfaceSelected(object sender, InterfaceSelectedEventArgs e) {
			var control = sender as CaldeviaListView;

			bool wasCurrentlyExpanded = _ioListCurrExpanded;
			this.IoListExpand(e.AlreadySelected ? !_ioListCurrExpanded : false);

			var lastSelectedItem = control.SelectedItems.Count > 0 ? control.SelectedItems[0] : null;
			// When the list has just collapsed from its expanded state, the selected item is
			// scrolled to the top so it stays visible in the shorter list.
			if(!_ioListCurrExpanded && _ioListCurrExpanded != wasCurrentlyExpanded) {
				if(lastSelectedItem != null) {
					control.TopItem = lastSelectedItem;
				}
			}

			if(!_ioListCurrExpanded) {
				_configurationDetails.grpConfigurationDetails.Expanded = true;
				if(control.SelectedItems.Count > 0) {
					var selectedClass = SelectedInterface;
					if(selectedClass != null) {
						// An interface linked to another one is not edited directly. The user sees
						// LinkedMessage, and the selection moves to the linked item's row.
						// IgnoreSelectionItem and SwapSelectionItem are set before Selected, so
						// the list control knows about the swap when the selection events fire.
						// The early return skips filling the details and the conflict text for the
						// item that was clicked.
						if(selectedClass.LinkedProperties != null) {
							ListViewItem swapInterface = null;
							foreach(ListViewItem item in control.Items) {
								if(ReferenceEquals(item.Tag, selectedClass.LinkedProperties)) {
									swapInterface = item;
									break;
								}
							}

							if(swapInterface != null) {
								CaldeviaMessageBox.Show(selectedClass.LinkedMessage, "Interface link", MessageButtons.OK, MessageIcons.Information);
								inputOutputList.IgnoreSelectionItem = lastSelectedItem;
								inputOutputList.SwapSelectionItem = swapInterface;
								swapInterface.Selected = true;
								control.TopItem = swapInterface;
								return;
							}
						}

						InitializeConfigurationDetails(SelectedInterface);
					}
				}

				InitializeConflictText(lastSelectedItem);
			}
		}

		/// <summary>
		/// Shows the red status image and the stored conflict text only when the list is collapsed
		/// and the selected item has an entry in _conflictedInterfaces. In every other case the
		/// panel is hidden, and the panel height is adjusted only while the list is collapsed.
		/// </summary>
		void InitializeConflictText(ListViewItem selectedItem) {
			if(!_ioListCurrExpanded) {
				if(selectedItem != null && _conflictedInterfaces.ContainsKey(selectedItem)) {
					pbLed.Image = Resources.modeR;
					lblStatusLabel.Text = _conflictedInterfaces[selectedItem];
					conflictPanel.Visible = true;
				} else {
					conflictPanel.Visible = false;
				}
				AdjustConfigurationPanelHeight();
			} else {
				conflictPanel.Visible = false;
			}
		}


		/// <summary>
		/// The ConfigurationChanged handler is detached while the fields are filled and attached
		/// again at the end, so loading values does not count as a user change. Interface and
		/// Description are cleared first so no value from the previous interface remains while the
		/// new one loads.
		/// </summary>
		private void InitializeConfigurationDetails(SharedProperties selectedInterface) {
			_configurationDetails.ConfigurationChanged -= new System.EventHandler(this.OnConfigurationChanged);

			pnlConfiguration.Controls.Remove(this._configurationDetails);
			_configurationDetails.Description.InitialValue = string.Empty;
			_configurationDetails.Interface = string.Empty;

			_configurationDetails.Info = selectedInterface.Info;

			// Places the details 10 pixels below the IO list group.
			_configurationDetails.Location = new Point(base.Margin.Left, grpInputOutputList.Location.Y + grpInputOutputList.Height + 10);

			// For products other than MRC, the details are locked for read-only setups and DGPS464
			// radios. For MRC, the details stay editable but the type selector is disabled and the
			// cable ID is hidden.
			if(!TaltezoProductUtils.IsMrc(this.Product)) {
				if(selectedInterface.ReadOnlyPortSetup || selectedInterface is Dgps464Properties) {
					_configurationDetails.Enabled = false;
				} else {
					_configurationDetails.Enabled = true;
				}
			} else {
				_configurationDetails.Enabled = true;
				_configurationDetails.EnableType = false;
			}

			_configurationDetails.Visible = true;

			_configurationDetails.EnableInterface = false;
			pnlConfiguration.Controls.Add(_configurationDetails);

			var directionArguments = new NetworkDirectionCollectionRequestEventArgs(selectedInterface);
			OnNetworkDirectionCollectionRequest(directionArguments);

			// The type choices come from a request event, and TypeSource is assigned before
			// Type.InitialValue is set from the interface.
			var ioTypeArguments = new AvaliableIOTypesRequestEventArgs(selectedInterface);
			OnAvaliableIOTypesRequest(ioTypeArguments);
			_configurationDetails.TypeSource = ioTypeArguments.IoTypesDictionary;

			_configurationDetails.Interface = selectedInterface.InterfaceName;
			_configurationDetails.Description.InitialValue = selectedInterface.Description.Value;

			_configurationDetails.Type.InitialValue = selectedInterface.IOType;

			_configurationDetails.CableID.InitialValue = selectedInterface.CableID.Value;
			_configurationDetails.ShowCableID = !TaltezoProductUtils.IsMrc(this.Product);

			_configurationDetails.ConfigurationChanged += new System.EventHandler(this.OnConfigurationChanged);

			InitializeIOProperties(_configurationDetails.Type.Value, selectedInterface, selectedInterface.PortSetup.Value);

		}

		/// <summary>
		/// Layout is suspended while the old IO controls are unloaded and new ones are set up. The
		/// available ports, network interfaces or channels for the type come from
		/// OnInterfaceCollectionRequested.
		/// </summary>
		private void InitializeIOProperties(InterfaceType selectedIOType, SharedProperties Interface, Taltezo.HmiLib.Network.PortSetup portSetup) {

			SuspendLayout();
			UnloadIOPropertiesControls();

			var request = new InterfaceCollectionRequestEventArgs(selectedIOType, Interface);
			OnInterfaceCollectionRequested(request);




			// Each case casts the setup to the class its type expects. A setup of a different
			// class leaves no IO property control in place for that type. A control is added to
			// the panel only while the details group is expanded; otherwise
			// configurationDetails_ConfigurationDetailsExpanded adds it later.
			switch(selectedIOType) {
				case InterfaceType.Serial:
					SerialPortSetup setup = portSetup as SerialPortSetup;
					if(setup != null) {
						InitializeSerialPortProperties(_serialProperties, request.InterfaceCollection, setup);

						// Each property control is placed directly under the configuration details
						// with a 5-pixel extra indent.
						_serialProperties.Location = new Point(base.Margin.Left + 5, _configurationDetails.Location.Y + _configurationDetails.Height);
						_serialProperties.Visible = true;
						_serialProperties.Enabled = !Interface.ReadOnlyPortSetup;

						// Read-only serial setups open the advanced group, so the locked values
						// can all be seen.
						_serialProperties.grpAdvanced.Expanded = Interface.ReadOnlyPortSetup;

						if(_configurationDetails.grpConfigurationDetails.Expanded) {
							pnlConfiguration.Controls.Add(_serialProperties);
						}
					}
					break;
				case InterfaceType.Ethernet:
					UdpPortSetup setup1 = portSetup as UdpPortSetup;
					if(setup1 != null) {
						InitializeEthernetProperties(_ethernetProperties, Interface.Direction, request.InterfaceCollection, setup1);

						_ethernetProperties.Location = new Point(base.Margin.Left + 5, _configurationDetails.Location.Y + _configurationDetails.Height);
						_ethernetProperties.Visible = true;
						_ethernetProperties.Enabled = !Interface.ReadOnlyPortSetup;

						if(_configurationDetails.grpConfigurationDetails.Expanded) {
							pnlConfiguration.Controls.Add(_ethernetProperties);
						}
					}
					break;
				case InterfaceType.Analog:
					AnalogPortSetup setup2 = portSetup as AnalogPortSetup;
					if(setup2 != null) {
						// The ConfigurationChanged handler is detached while ParseAnalogProperties
						// loads the setup, so loading does not count as a change.
						_analogProperties.ConfigurationChanged -= new System.EventHandler(this.OnConfigurationChanged);
						_analogProperties.Location = new Point(base.Margin.Left + 5, _configurationDetails.Location.Y + _configurationDetails.Height);
						_analogProperties.Visible = true;
						_analogProperties.ChannelDataSource = request.InterfaceCollection;
						if(_configurationDetails.grpConfigurationDetails.Expanded) {
							pnlConfiguration.Controls.Add(_analogProperties);
						}

						ParseAnalogProperties(setup2);

						_analogProperties.MinMaxTypeChanged += new System.EventHandler(this.OnAnalogMinMaxTypeChanged);
						_analogProperties.ConfigurationChanged += new System.EventHandler(this.OnConfigurationChanged);
					}
					break;
			}

			// The interface-specific detail controls are set up after the IO controls, still
			// inside the suspended layout.
			InitializeDetailProperties(Interface);

			ResumeLayout(true);
		}

		/// <summary>
		/// Handlers are removed before the data sources are set and the setup is parsed, then added
		/// again. This keeps loading from raising change events. Removing first also means a
		/// handler is never attached twice when the method runs again, because removing a handler
		/// that is not attached does nothing.
		/// </summary>
		private void InitializeEthernetProperties(EthernetProperties control, NetworkDirection direction, ICollection<string> interfaceList, UdpPortSetup udpPortSetup) {


			control.ConfigurationChanged -= new System.EventHandler(this.OnConfigurationChanged);
			control.NetworkTypeChanged -= new EventHandler<EthernetTransferTypeChangedEventArgs>(OnNetworkTypeChanged);
			control.InvalidNetworkInterfaceClick -= new EventHandler(this.OnEthernetInvalidNetworkInterfaceChange);
			control.AdvancedNetworkInterfaceClick -= new EventHandler(this.OnEthernetAdvancedNetworkInterfaceClick);
			control.RequestDefaultIpAddress -= OnRequestDefaultIpAddress;

			// The local interface names are shown with their IP addresses attached; see
			// ConstructInterfaceList.
			control.LocalInterfaceDataSource = ConstructInterfaceList(interfaceList);




			ParseEthernetProperties(control, direction, udpPortSetup);

			control.ConfigurationChanged += new System.EventHandler(this.OnConfigurationChanged);
			control.NetworkTypeChanged += new EventHandler<EthernetTransferTypeChangedEventArgs>(OnNetworkTypeChanged);
			control.InvalidNetworkInterfaceClick += new EventHandler(this.OnEthernetInvalidNetworkInterfaceChange);
			control.AdvancedNetworkInterfaceClick += new EventHandler(this.OnEthernetAdvancedNetworkInterfaceClick);
			control.RequestDefaultIpAddress += OnRequestDefaultIpAddress;

		}

		/// <summary>
		/// The baud-rate choices come from a request event. The lists for parity, data bits and
		/// stop bits come from fields of the view. The handlers are detached around parsing, in the
		/// same way as in InitializeEthernetProperties.
		/// </summary>
		private void InitializeSerialPortProperties(SerialProperties control, ICollection<string> serialPorts, SerialPortSetup serialPortSetup) {
			BaudRatesRequestEventArgs arguments = new BaudRatesRequestEventArgs();
			OnBaudRatesRequest(arguments);

			control.ConfigurationChanged -= new System.EventHandler(this.OnConfigurationChanged);
			control.SerialPortChanged -= new EventHandler<SerialPortChangedEventArgs>(OnSerialPropertiesPortChanged);
			control.InvalidPortClick -= new EventHandler(this.OnSerialPropertiesInvalidPortChange);

			control.PortDataSource = serialPorts;
			control.BaudRateDataSource = arguments.BaudRates;
			control.ParityDataSource = _parity;
			control.DataBitsDataSource = _dataBits;
			control.StopBitsDataSource = _stopBits;

			ParseSerialProperties(control, serialPortSetup);

			control.ConfigurationChanged += new System.EventHandler(this.OnConfigurationChanged);
			control.SerialPortChanged += new EventHandler<SerialPortChangedEventArgs>(OnSerialPropertiesPortChanged);
			control.InvalidPortClick += new EventHandler(this.OnSerialPropertiesInvalidPortChange);
		}

		private void InitializeProprietarySensorProperties() {
		}

		/// <summary>
		/// Copies the names to a new array and adds the mapped address in parentheses where
		/// IpAddressMap has a non-empty entry. For example, name X mapped to Y becomes "X (Y)".
		/// Names with no entry, or with an empty one, are unchanged, and the input collection is
		/// not modified.
		/// </summary>
		private ICollection<string> ConstructInterfaceList(ICollection<string> interfaces) {
			string[] tryList = interfaces.ToArray();
			for(int i = 0; i < tryList.Length; i++) {
				if(IpAddressMap != null && IpAddressMap.ContainsKey(tryList[i]) && !string.IsNullOrEmpty(IpAddressMap[tryList[i]])) {
					tryList[i] = string.Format("{0} ({1})", tryList[i], IpAddressMap[tryList[i]]);
				}
			}
			return tryList;
		}

		#endregion
	}
}
