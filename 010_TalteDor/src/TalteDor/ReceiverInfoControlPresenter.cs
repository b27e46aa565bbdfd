using System;

namespace TalteDor
{
  /// <summary>
  /// The ReceiverInfoControlPresenter class is responsible for acting on the information stored in the GPSDatabase (the Model)
  /// and disseminating it to the user interface (the View). 
  /// </summary>
  public class ReceiverInfoControlPresenter
  {
    /// <summary>
    /// The view is filled once, from the constructor; later database changes are not shown unless a
    /// new presenter is built.
    /// </summary>
    private IReceiverInfoControlView view;
    /// <summary>
    /// The database instance is captured when the presenter is created.
    /// </summary>
    private CommonCode.GPSDatabase db = CommonCode.GPSDatabase.Instance;

    /// <summary>
    /// Construct a new instance of the ReceiverInfoControlPresenter class.
    /// </summary>
    /// <param name="View"></param>
    public ReceiverInfoControlPresenter(IReceiverInfoControlView View)
    {
      // store a reference to the View
      view = View;

      // display all the information
      UpdateControls();
    }
    /// <summary>
    /// Update the View controls
    /// </summary>
    private void UpdateControls()
    {
      // Serial Number
      view.textBoxSerialNumber_Text = db.SerialNumber.ToString();
      //Hardware Version
      view.textBoxHardwareVersion_Text = db.HardwareVersion;
      // Production Date
      if (db.ProductionDateCode.Length > 7)
        view.textBoxProductionDate_Text = db.ProductionDateCode[4] + "" + db.ProductionDateCode[5] + "" + db.ProductionDateCode[6] + "" + db.ProductionDateCode[7] + "-" + db.ProductionDateCode[2] + "" + db.ProductionDateCode[3] + "-" + db.ProductionDateCode[0] + "" + db.ProductionDateCode[1];
      // set up display based on whether we are using a miniV
      view.Setup_miniV(db.miniV);
      // Software Version
      view.textBoxSoftwareVersion_Text = db.InUseApplicationName + " " + db.InUseAppFWVersion;
      // Subscription Code
      view.textBoxSubscriptionCode_Text = db.RxSubscriptionValue.ToString();
      // Subscriptions
      view.textBoxSubscriptions_Text = db.SubscriptionString.Replace(" ", ", ");


      // In N2K mode both serial ports show their baud rates.
      if (db.DataVectorConfig.QueryMode == "N2KMODE")
      {
        // Port A
        view.textBoxPortA_Text = "Serial @ " + db.DataConfigPortA.sBaudRate;
        // Port B
        view.textBoxPortB_Text = "Serial @ " + db.DataConfigPortB.sBaudRate;
      }
      else            
      {
        // Port A
        view.textBoxPortA_Text = "N/A";
        // Port B
        view.textBoxPortB_Text = "N/A";

        // Otherwise only the port named by Thisport shows a rate and the other stays "N/A"; any
        // other Thisport value leaves both as "N/A".
        if (db.DataRxConfig.Thisport == "PORTA")
          view.textBoxPortA_Text = "Serial @ " + db.DataConfigPortA.sBaudRate;
        if (db.DataRxConfig.Thisport == "PORTB")
        view.textBoxPortB_Text = "Serial @ " + db.DataConfigPortB.sBaudRate;
      }

      // N2K
      if (db.DataVectorConfig.QueryMode == "N2KMODE")
      {
        // N2K mode takes the identity fields from DataVectorConfig, while a miniV outside N2K mode
        // takes them from the separate sN2K fields; both show ControlVersion as the software
        // version.
        view.ShowN2KControls();
        // N2KManufacturerID
        view.textBoxN2KManufacturerID_Text = db.DataVectorConfig.N2KMCODE;
        // N2KProductCode
        view.textBoxN2KProductCode_Text = db.DataVectorConfig.N2KPCODE;
        // N2KModelVersion
        view.textBoxN2KModelVersion_Text = db.DataVectorConfig.N2KVersion;
        // N2KModelID
        view.textBoxN2KModelID_Text = db.DataVectorConfig.N2KModel;
        // N2KSoftwareVersion
        view.textBoxN2KSoftwareVersion_Text = db.ControlVersion;  
      }       
      else if (db.miniV)
      {
        // This branch runs only when N2K mode is off.
        view.ShowN2KControls();
        // N2KManufacturerID
        view.textBoxN2KManufacturerID_Text = db.sN2Kmcode;
        // N2KProductCode
        view.textBoxN2KProductCode_Text = db.sN2Kpcode;
        // N2KModelVersion
        view.textBoxN2KModelVersion_Text = db.sN2Kversion;
        // N2KModelID
        view.textBoxN2KModelID_Text = db.sN2Kmodel;
        // N2KSoftwareVersion
        view.textBoxN2KSoftwareVersion_Text = db.ControlVersion;        
      }
      else
      {
        // Any other receiver hides the network identity fields entirely.
        view.HideN2KControls();   
      }       
    }
  }
}
