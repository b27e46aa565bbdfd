using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace Taltezo.Services.Network
{
    public class IpAddressFilter
    {
        #region Fields

        private readonly List<IPAddress> _filters;
        private bool _enabled = true;
        private IPAddress[] _localInterfaces;

        #endregion

        #region Event
        /// <summary>
        /// Raised when IP address filter changes
        /// </summary>
        public event EventHandler FilterChanged;
        #endregion

        #region Constructors
        /// <summary>
        /// Default ctr
        /// </summary>
        public IpAddressFilter()
        {
            _filters = new List<IPAddress>();

            // The list of local addresses is taken once here and refreshed whenever the network
            // changes, so IsLocalAddress reflects the current interfaces.
            _localInterfaces = Dns.GetHostAddresses(Dns.GetHostName());
            NetworkChange.NetworkAddressChanged += UpdateLocalInterfaceList;
            NetworkChange.NetworkAvailabilityChanged += UpdateLocalInterfaceList;
        }
        #endregion

        #region Properties
        /// <summary>
        /// List of Ip addresses which is accepeted as sources
        /// </summary>
        public ReadOnlyCollection<IPAddress> Filters
        {
            get
            {
                // Works on a copy so callers cannot change _filters. Loopback is added as the
                // single entry that stands for "all local addresses".
                var filters = new List<IPAddress>(_filters);
                if (AcceptLocalAddresses)
                {
                    filters.Add(IPAddress.Loopback);
                }
                return filters.AsReadOnly();
            }
        }

        /// <summary>
        /// Get and set enabled flag.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                // FilterChanged is raised only on an actual change of state.
                if (_enabled != value)
                {
                    _enabled = value;
                    OnFilterChanged(EventArgs.Empty);
                }            
            }
        }
        #endregion

        #region Public API
        /// <summary>
        /// Add ip to filter list.
        /// </summary>
        /// <param name="ipAddress">The ip addres to add.</param>
        public void AddFilter(IPAddress ipAddress)
        {
            // Local addresses are never stored in _filters. Adding any one of them switches on
            // acceptance of every local address, and only ClearFilter switches it off again.
            if (IPAddressUtil.IsLocalAddress(ipAddress))
            {
                if (!AcceptLocalAddresses)
                {
                    AcceptLocalAddresses = true;
                    OnFilterChanged(EventArgs.Empty);
                }
                return;
            }

            // Broadcast addresses are dropped without raising FilterChanged.
            if (IPAddressUtil.IsBroadcastAddress(ipAddress))
            {
                return;
            }

            // Keeps the list free of duplicates and raises the event only when the set really
            // grows.
            if (!_filters.Contains(ipAddress))
            {
                _filters.Add(ipAddress);
                OnFilterChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Add ip to filter list.
        /// </summary>
        /// <param name="ipAddress">The ip addres to add.</param>
        public void AddFilter(string ipAddress)
        {
            IPAddress ipa;
            // Just use IPAddress and TryParse now
            if (IPAddress.TryParse(ipAddress, out ipa))
            {
                AddFilter(ipa);
            }
        }

        private bool AcceptLocalAddresses
        {
            get;
            set;
        }

        /// <summary>
        /// Clears this filter.
        /// </summary>
        public void ClearFilter()
        {
            // Raises FilterChanged even if the filter was already empty.
            _filters.Clear();
            AcceptLocalAddresses = false;

            // Fire event
            OnFilterChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Checks if the specified address should be received or not.
        /// </summary>
        /// <param name="address">The source address of the data</param>
        /// <returns>True if data should be received otherwise False. </returns>
        public bool AcceptSource(int address)
        {
            var bytes = BitConverter.GetBytes(address);
            var strIp = string.Format("{0}.{1}.{2}.{3}", bytes[0], bytes[1], bytes[2], bytes[3]);

            return AcceptSource(strIp);
        }

        /// <summary>
        /// Checks if the specified address should be received or not.
        /// </summary>
        /// <param name="ipAddress">The source address of the data</param>
        /// <returns>True if data should be received otherwise False. </returns>
        public bool AcceptSource(string ipAddress)
        {
            IPAddress address;

            // A null, empty or unparsable string is rejected here before Enabled is checked, so it
            // returns false even when filtering is switched off.
            return !String.IsNullOrEmpty(ipAddress) &&
                   IPAddress.TryParse(ipAddress, out address) &&
                   AcceptSource(address);
        }

        /// <summary>
        /// Checks if the specified address should be received or not.
        /// </summary>
        /// <param name="ipAddress">The source address of the data</param>
        /// <returns>True if data should be received otherwise False. </returns>
        public bool AcceptSource(IPAddress ipAddress)
        {
            // Accept anyway
            if (!Enabled)
            {
                // When disabled, every address is accepted, including null.
                return true;
            }

            // Local addresses are checked first, then the explicit list in the order entries were
            // added.
            if (AcceptLocalAddresses && IsLocalAddress(ipAddress))
            {
                return true;
            }

            foreach (var address in _filters)
            {
                if (address.Equals(ipAddress))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Private methods
        private void OnFilterChanged(EventArgs e)
        {
            // Without subscribers the event field is null, so the call is skipped.
            if (FilterChanged != null)
            {
                FilterChanged(this, e);
            }
        }

        /// <summary>
        /// Updates the local interface list.
        /// </summary>
        private void UpdateLocalInterfaceList(object sender, EventArgs e)
        {
            // The array is replaced as a whole, so a reader sees either the old list or the new
            // one, never a partly filled one.
            _localInterfaces = Dns.GetHostAddresses(Dns.GetHostName());
        }

        /// <summary>
        /// Determines whether the address is local.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns>
        /// 	<c>true</c> if  the address is local; otherwise, <c>false</c>.
        /// </returns>
        public bool IsLocalAddress(IPAddress address)
        {
            // Any failure while checking counts as "not local" rather than propagating to
            // AcceptSource.
            try
            {
                if (IPAddressUtil.IsLoopback(address))
                {
                    return true;
                }
                return _localInterfaces.Contains(address);
            }
            catch
            {
            }

            return false;
        }
        #endregion
    }
}
