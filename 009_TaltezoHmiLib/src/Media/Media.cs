/*
 * Snapshots a drive's size, format, label and readiness from a DriveInfo, and sorts the physical
 * disk behind it into IDE, USB or Other with a WMI lookup. The DriveInfo constructor copies the
 * drive values first and then passes the copied RootFolder to the WMI chain, so the interface type
 * is found once per object. Update later refreshes only the DriveInfo values for the same root and
 * keeps the interface type. Equality goes by drive Name.
 */
using System;
using System.Linq;
using System.Management;
using System.IO;

namespace Taltezo.HmiLib.Media {
    public class Media {
        /// <summary>
        /// Set only in a constructor; Update never changes it, since only the DriveInfo constructor
        /// runs the WMI lookup.
        /// </summary>
        private MediaIntefaceType _interfaceType;
        /// <summary>
        /// Copies another snapshot field by field, including its stored interface type, so no WMI
        /// query is made.
        /// </summary>
        public Media(Media m) {
            this.AvailableFreeSpace=m.AvailableFreeSpace;
            this.DriveFormat=m.DriveFormat;
            this.DriveType=m.DriveType;
            this.IsReady=m.IsReady;
            this.Name=m.Name;
            this.RootFolder=m.RootFolder;
            this.TotalFreeSpace=m.TotalFreeSpace;
            this.TotalSize=m.TotalSize;
            this.VolumeLabel=m.VolumeLabel;
            this._interfaceType=m.InterfaceType;
        }
        public long AvailableFreeSpace {
            //在Seatex.HmiLib.Media.Media.FromDriveInfo(di)已赋值；
            get;private set;
        }
        public string DriveFormat {
            get;private set;
        }
        public System.IO.DriveType DriveType {
            get;private set;
        }
        public bool IsReady {
            get;private set;
        }
        public MediaIntefaceType InterfaceType {
            get {
                return _interfaceType;
            }
        }
        public string Name {
            get;private set;
        }
        public string RootFolder {
            get;private set;
        }
        public long TotalFreeSpace {
            get;private set;
        }
        public long TotalSize {
            get;private set;
        }
        public string VolumeLabel {
            //在Seatex.HmiLib.Media.Media.FromDriveInfo(di)已赋值；
            get;private set;
        }
        /// <summary>
        /// If reading the drive fails before RootFolder is copied, RootFolder stays null,
        /// GetDriveInterface returns an empty string and the type becomes Other.
        /// </summary>
        public Media(DriveInfo di) {
            FromDriveInfo(di);
            this._interfaceType=ParseInterfaceType(GetDriveInterface(RootFolder));
        }
        /// <summary>
        /// Matching ignores case, so "USB" from WMI gives USB, while an empty string from a failed
        /// lookup, or a value such as "SCSI", gives Other.
        /// </summary>
        public static MediaIntefaceType ParseInterfaceType(string interfaceTypeString) {
            switch(interfaceTypeString.ToLower()) {
                case "ide":
                    return MediaIntefaceType.IDE;
                case "usb":
                    return MediaIntefaceType.USB;
            }
            return MediaIntefaceType.Other;
        }
        /// <summary>
        /// Assigns in order and stops at the first property that throws; properties copied before
        /// that keep their new values and the rest keep their earlier ones, so a failed Update can
        /// leave old and new readings mixed.
        /// </summary>
        private void FromDriveInfo(DriveInfo di) {
            try {
                this.AvailableFreeSpace = di.AvailableFreeSpace;
                this.DriveFormat        = di.DriveFormat;
                this.DriveType          = di.DriveType;
                this.IsReady            = di.IsReady;
                this.Name               = di.Name;
                this.RootFolder         = di.RootDirectory.Name;
                this.TotalFreeSpace     = di.TotalFreeSpace;
                this.TotalSize          = di.TotalSize;
                this.VolumeLabel        = di.VolumeLabel;
            } catch {
                //e.g. floppy stations are not ready for free space checking;
                //nothing to do with this exception;
            }
        }
        /// <summary>
        /// Backslashes are doubled before quotes are escaped, so the backslashes added for quotes
        /// are not doubled again.
        /// </summary>
        private static string EscapeWql(string value) {
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        /// <summary>
        /// Returns the WMI InterfaceType of the physical disk holding the root, or an empty string
        /// when the root is shorter than two characters or a step lacks a single match. For a root
        /// of "E:\" the first query looks up logical disk "E:".
        /// </summary>
        private static string GetDriveInterface(string rootPath) {
            if(string.IsNullOrEmpty(rootPath) || rootPath.Length < 2) {
                return "";
            }
            string driveLetter=rootPath.Substring(0,2);//the identity of the drive,such as C:/E:;the path seperator '/' or the backslash seperator '\' depends on the windows verisons;
            // Goes from logical disk to partition to physical disk. Each step needs exactly one
            // match, so a volume with no partition, or one spread over several partitions, yields
            // "". Where WMI is not there to ask (Mono throws NotImplementedException), the lookup
            // fails and yields "" as well.
            ManagementObjectCollection MoCollection1;
            try {
                MoCollection1=new ManagementObjectSearcher(string.Format("select DeviceID from Win32_LogicalDisk where DeviceID='{0}'",EscapeWql(driveLetter))).Get();
            } catch(NotImplementedException) {
                return "";
            }
            if(MoCollection1.Count!=1) {
                return "";
            }
            string tempLogicalDiskId="";
            // The count check leaves exactly one object, so the loop only reads its DeviceID.
            foreach(ManagementObject mo in MoCollection1) {
                tempLogicalDiskId=mo["DeviceID"].ToString();
            }
            ManagementObjectCollection MoCollection2=new ManagementObjectSearcher(string.Format("associators of {{Win32_LogicalDisk.DeviceID='{0}'}} where AssocClass= Win32_LogicalDiskToPartition",EscapeWql(tempLogicalDiskId))).Get();
            if(MoCollection2.Count!=1) {
                return "";
            }
            string tempPartitionId="";
            foreach(ManagementObject mo in MoCollection2) {
                tempPartitionId=mo["DeviceID"].ToString();
            }
            ManagementObjectCollection MoCollection3=new ManagementObjectSearcher(string.Format("associators of {{Win32_DiskPartition.DeviceID='{0}'}} where AssocClass= Win32_DiskDriveToDiskPartition",EscapeWql(tempPartitionId))).Get();
            if(MoCollection3.Count!=1) {
                return "";
            }
            string diskInterfaceType="";
            foreach(ManagementObject mo in MoCollection3) {
                diskInterfaceType=mo["InterfaceType"].ToString();
            }
            return(diskInterfaceType);
        }
        /// <summary>
        /// When the root directory name differs, returns false and changes nothing; otherwise
        /// refreshes the drive values without querying WMI again.
        /// </summary>
        public bool Update(DriveInfo di) {
            if(!di.RootDirectory.Name.Equals(this.RootFolder)) {
                return false;
            }
            FromDriveInfo(di);
            return true;
        }
        /// <summary>
        /// Compares Name only. This overload takes a Media, so it is picked only where the
        /// argument's static type is Media; other calls reach object.Equals.
        /// </summary>
        public bool Equals(Media other) {
            if(other==null) {
                return false;
            }
            return Name.Equals(other.Name);
        }
    }
}
