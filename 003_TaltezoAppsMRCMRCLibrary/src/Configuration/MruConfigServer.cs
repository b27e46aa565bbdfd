/*
 * Opens a file-transfer session on a connection, reads the configuration file, parses it for the
 * connection's sensor type, and hands each analog-port line to MrcAnalogPortSetup. Commit writes
 * the configuration that StaticConfigHolder holds as default back through the same session, but
 * only after a successful Start. Stop and Dispose end the session. Both Start and Commit report
 * failure through an out message, which is also kept in LastError.
 */
using System.IO;
using Taltezo.Apps.MRC.MRCLibrary.Connection;
using Taltezo.Apps.MRC.MRCLibrary.Network;
using Taltezo.Apps.MRC.MRCLibrary.Parsing;
using Taltezo.Apps.MRC.MRCLibrary.Reactive;

namespace Taltezo.Apps.MRC.MRCLibrary.Configuration
{
    /// <summary>
    /// Serves the configuration of one connection: Start fetches the configuration file and
    /// publishes it merged over the defaults (with the messages of its analog lines); Commit writes
    /// the published configuration back. In abnormal mode a file that cannot be read leaves the
    /// defaults alone.
    /// </summary>
    public class MruConfigServer : IConfigServer
    {
        private IMruConnection _connection;
        private IMruFileTransfer _transfer;

        public bool Started { get; private set; }

        public string LastError { get; private set; }

        public bool Start(IMruConnection connection, bool abnormalMode, out string errorMessage)
        {
            // Any earlier session is closed first, so Started stays false until this run succeeds.
            Stop();
            _connection = connection;
            // When the transfer cannot be opened, Start returns false with the message
            // OpenFileTransfer set.
            _transfer = connection.OpenFileTransfer(false, out errorMessage);
            if (_transfer != null)
            {
                // Subscribers hear that parsing starts before the interface mapper is set up and
                // the file is read.
                MrcPubSub.ParsingConfigStarts.OnNext(new ParsingConfigStarts());
                connection.InitializeInterfaceMapper();
                Stream file = _transfer.GetFile(_transfer.ConfigurationFileName, "Reading configuration", false, out errorMessage);
                // In abnormal mode a failed download still goes on with a null stream. The
                // download's error message is kept, so Start can return true while LastError holds
                // a message.
                if (file != null || abnormalMode)
                {
                    MruConfigFile config = new ConfigParser().ParseMruConfiguration(file, connection.Type);
                    if (config != null)
                    {
                        foreach (string key in config.Keys)
                        {
                            // Keys are matched without regard to case. Each ANA key is passed on
                            // as its key and value joined by one space.
                            if (key.StartsWith("ANA", System.StringComparison.OrdinalIgnoreCase))
                            {
                                MrcAnalogPortSetup.Parse(key + " " + config.GetValue(key));
                            }
                        }
                        Started = true;
                    }
                    else
                    {
                        errorMessage = "The configuration could not be read over the defaults (defaultMru.cfu/defaultMgc.cfu).";
                    }
                }
            }
            LastError = errorMessage;
            return Started;
        }

        public bool Stop()
        {
            if (_transfer != null)
            {
                _transfer.Disconnect();
                _transfer = null;
            }
            Started = false;
            return true;
        }

        public bool Commit(out string errorMessage)
        {
            // The message starts as the failure text and is replaced only on the write path, so an
            // empty message afterwards is what counts as success.
            errorMessage = "No configuration to write.";
            MruConfigFile config = StaticConfigHolder.GetDefaultConfigFile();
            if (Started && config != null)
            {
                if (_connection.ReadOnly)
                {
                    errorMessage = "The connection is read-only.";
                }
                else
                {
                    // The file is first written into memory so that PutFile can upload it in one
                    // call.
                    var stream = new MemoryStream();
                    config.WriteFile(stream);
                    _transfer.PutFile(_transfer.ConfigurationFileName, stream, "Writing configuration", false, out errorMessage);
                }
            }
            LastError = errorMessage;
            // Success is judged by the message being empty, not by the value PutFile returns.
            return string.IsNullOrEmpty(errorMessage);
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
