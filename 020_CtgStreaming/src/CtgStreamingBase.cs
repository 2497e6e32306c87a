/*
 * Moves CTG messages between one sender and its receivers over UDP multicast and length-prefixed
 * TCP. The constructor reads the TCP port from the server settings and builds the multicast
 * endpoint, then branches on role and the useTcpForEFM setting. A TCP receiver resolves the server
 * through mDNS and connects, while a sender starts a listener thread that collects clients; every
 * role then calls InitUDP, which does nothing for a TCP receiver that has a host. A network
 * address change reconnects TCP or rebuilds the UDP sockets through the same init methods. Send,
 * the listener thread and these rebuilds share the client lists and the receiver socket, each
 * under its own lock, and Receive returns null on timeout or error, so callers poll it in a loop.
 */
using Telravio.Common.Configs;
using Telravio.Common.Logger;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Telravio.Mdns;
using System.Threading;

namespace CtgStreaming
{
    /// <summary>
    /// Owns the sockets for one end of the stream. A sender multicasts over UDP on every local IPv4
    /// address plus loopback and also pushes each message, after its length, to accepted TCP
    /// clients. A receiver reads either the multicast group or one TCP connection, never both.
    /// </summary>
    public class CtgStreamingBase: IDisposable
    {
        /// <summary>
        /// Also serves as the mDNS wait in RefreshTcpEndpoint.
        /// </summary>
        private const int UDP_SEND_RECEIVE_TIMEOUT_MS = 1000;
        private const int TCP_RECEIVE_TIMEOUT_MS = 2000;

        private UdpClient _udp;
        private TcpListener _tcpListener;
        private Thread _tcpListenerThread;
        private TcpClient _tcpReceiver;
        /// <summary>
        /// Destination of every UDP send. In a receiver, UdpClient.Receive overwrites it by ref
        /// with the endpoint of the last datagram's sender.
        /// </summary>
        private IPEndPoint _multicast;
        private readonly List<UdpClient> _udpSenders = new List<UdpClient>();
        private readonly List<TcpClient> _tcpSenders = new List<TcpClient>();
        private readonly object _tcpReceiverLock = new object();
        private bool _receiver;
        private string _ip;
        private int _port;
        private int _tcpPort;
        private string _tcpIP = "";
        /// <summary>
        /// Gathers TCP bytes across ReceiveTcp calls and holds at most 65535 bytes, length header
        /// included; _tcpReceived counts how many bytes at its start are valid.
        /// </summary>
        private byte[] _tcpReveiveBuf = new byte[65535];
        private int _tcpReceived;
        private NetworkAddressChangedEventHandler _networkChangeHandler;

        public CtgStreamingBase(string ip, int port, bool receiver, string tcpHost)
        {
            // One port from ICtgServerSettings.BasePort serves both the sender's listener and the
            // receiver's connection.
            _tcpPort = new ConfigStore(Log.Info, null).Build<ICtgServerSettings>().BasePort;
            _tcpIP = tcpHost;
            _receiver = receiver;
            _ip = ip;
            _port = port;

            InitMulticastEndPoint();

            // The setting must be the exact string "true"; any other value, or a missing key,
            // keeps a receiver on multicast.
            if (receiver && ConfigurationManager.AppSettings["useTcpForEFM"] == "true")
            {
                // Resolution sleeps about a second for mDNS replies, so in this role the
                // constructor blocks for that long.
                RefreshTcpEndpoint();
                InitTCPClient();

                // If the local IP moves to a different subnet (DHCP lease renewed with a
                // new address), the existing TCP socket fails because its OS-level local
                // endpoint is gone. Reconnect when the network address changes.
                NetworkChange.NetworkAddressChanged += _networkChangeHandler = (sender, e) =>
                {
                    Log.Info("Network change detected (TCP receiver), attempting TCP reconnect");
                    ReconnectTcp();
                };

            }
            else if (!receiver) {

                // A sender listens for TCP clients whatever the setting, so TCP receivers can
                // connect at any time.
                InitTCPListener();

                NetworkChange.NetworkAddressChanged += _networkChangeHandler = (sender, e) =>
                {
                    // For a sender, a network change rebuilds only the UDP sockets; the listener
                    // on IPAddress.Any keeps running.
                    InitUDP();
                };

            }
            else
            {
                NetworkChange.NetworkAddressChanged += _networkChangeHandler = (sender, e) =>
                {
                    InitUDP();
                };
            }

            // Runs in every role. A TCP receiver returns at once unless _tcpIP is still empty; in
            // that case it joins multicast instead, and Receive reads UDP because _udp is then
            // set.
            InitUDP();
        }


        public void ReconnectTcp()
        {
            if (_receiver && ConfigurationManager.AppSettings["useTcpForEFM"] == "true")
            {
                Log.Warning("ReconnectTcp requested.");
                // Queued on the thread pool so the caller, such as the address-change handler, is
                // not held up by the one-second mDNS wait.
                System.Threading.ThreadPool.QueueUserWorkItem(_ =>
                {
                    RefreshTcpEndpoint();
                    InitTCPClient();
                });
            }
        }

        private void RefreshTcpEndpoint()
        {
            // Resolve the current server IP via mDNS each time we attempt a TCP connect,
            // then apply the configured address override.
            var browser = TelravioMdnsFactory.CreateBrowser();
            browser.Start(new List<string> { "_ctgserver._tcp" });

            Thread.Sleep(UDP_SEND_RECEIVE_TIMEOUT_MS);

            try
            {
                // Copying into a local dictionary first takes a snapshot of browser.Services, so
                // the loops below work on a fixed set.
                Dictionary<string, TelravioMdnsService> services = new Dictionary<string, TelravioMdnsService>();

                foreach (KeyValuePair<string, TelravioMdnsService> service in browser.Services)
                {
                    services[service.Key] = service.Value;
                }

                foreach (KeyValuePair<string, TelravioMdnsService> service in services)
                {
                    // Only the first address of each service is used. With several services the
                    // last one iterated wins, and with none _tcpIP keeps its earlier value.
                    foreach (var address in service.Value.Addresses)
                    {
                        _tcpIP = address.IPAddress.ToString();
                        Log.Info("EFM tcp settings from mdns first address: " + _tcpIP);
                        break;
                    }
                }
            }
            finally
            {
                // Stopped and disposed in finally, so a failure while reading the results still
                // releases the browser.
                browser.Stop();
                browser.Dispose();
            }

            // A non-empty efmServerAddress setting replaces whatever mDNS found.
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["efmServerAddress"]))
            {
                _tcpIP = ConfigurationManager.AppSettings["efmServerAddress"];
                Log.Info("Overriding EFM tcp settings from config: " + _tcpIP);
            }
        }

        private void InitTCPClient()
        {
            Log.Info("Init TCPClient to " + _tcpIP + ":" + _tcpPort);
            // The lock keeps ReceiveTcp from picking up the old client while it is being closed
            // and replaced.
            lock (_tcpReceiverLock)
            {
                if (_tcpReceiver != null)
                {
                    try { _tcpReceiver.Close(); } catch { }
                    _tcpReceiver = null;
                }
                // Bytes buffered from the previous connection are discarded, since a partial
                // message cannot continue on a new socket.
                _tcpReceived = 0;

                try
                {
                    // This constructor connects synchronously. On failure the error is logged and
                    // _tcpReceiver stays null, so ReceiveTcp returns null until a later
                    // ReconnectTcp succeeds.
                    _tcpReceiver = new TcpClient(_tcpIP, _tcpPort);
                    _tcpReceiver.Client.ReceiveTimeout = TCP_RECEIVE_TIMEOUT_MS;
                }
                catch (Exception e)
                {
                    Log.Error(e, "Init TCP Exception connecting to " + _tcpIP + ":" + _tcpPort);
                }
            }
        }

        private void InitTCPListener()
        {

            Log.Info("Init TCPListener at " + _tcpPort);
            
            try
            {
                if (_tcpListener != null)
                {
                    _tcpListener.Stop();
                    _tcpListener = null;
                }

                if (_tcpListenerThread != null)
                {
                    // The old listener is stopped first, then its worker is aborted; the worker
                    // treats ThreadAbortException as a normal exit.
                    _tcpListenerThread.Abort();
                    _tcpListenerThread = null;
                }

                // Accepts connections on every local interface at the configured port.
                _tcpListener = new TcpListener(System.Net.IPAddress.Any, _tcpPort);

                _tcpListener.Start();
                _tcpListenerThread = new Thread(TcpListenerWorker);
                _tcpListenerThread.Start();
            }
            catch (Exception e)
            {
                Log.Error(e, "Error initializing tcp listener");
            }
        }

        private void TcpListenerWorker()
        {
            Log.Info("TcpListenerWorker running");
            try
            {
                while (true)
                {
                    try
                    {
                        // Blocks until a client connects. The new client joins _tcpSenders under
                        // the lock Send uses, so it gets every message sent from then on.
                        TcpClient client = _tcpListener.AcceptTcpClient();
                        lock (_tcpSenders)
                        {
                            Log.Info("TCP Client added");
                            _tcpSenders.Add(client);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "Exception while accepting calls");
                        // An accept failure is logged and retried after three seconds, so only an
                        // abort ends the loop.
                        Thread.Sleep(3000);
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception outer)
            {
                Log.Error(outer, "Exception in TcpListenerWorker");
            }

            Log.Info("TcpListenerWorker stopped");
        }

        private void InitUDP()
        {
            // ponieważ moduł EFM nie obsługuje retransmisji i odbiera wszystkie wiadomości z użyciem TCP, nie da sie tego wyłączyć, musimy uaktywnić TCP streaming
            if (_receiver && ConfigurationManager.AppSettings["useTcpForEFM"] == "true" && !string.IsNullOrEmpty(_tcpIP))
            {
                return;
            }

            Log.Info("InitUDP");

            // Closing the old receiver socket first frees the port before InitUDPReceiver binds it
            // again.
            if (_udp != null)
            {
                _udp.Close();
                _udp = null;
            }

            // The list is closed and cleared under the lock, so a concurrent Send never sees
            // closed clients.
            lock (_udpSenders)
            {
                foreach (UdpClient udpClient in _udpSenders)
                {
                    udpClient.Close();
                }
                _udpSenders.Clear();
            }

            if (_receiver)
            {
                InitUDPReceiver();
            }
            else
            {
                InitUDPSender();
            }
        }

        private List<IPAddress> GetNetworkInterfaces()
        {
            // Dns.GetHostEntry with an empty name resolves the local host. IPv6 addresses are
            // dropped, and loopback is appended so a sender socket exists for it as well.
            var allAddresses = Dns.GetHostEntry("").AddressList.Where(ip=>ip.AddressFamily != AddressFamily.InterNetworkV6).ToList();

            allAddresses.Add(IPAddress.Loopback);
            return allAddresses;
        }

        private void InitMulticastEndPoint()
        {
            if (_ip == null)
            {
                _multicast = null;
                return;
            }
            // A null address leaves no multicast endpoint; otherwise IPAddress.Parse throws on a
            // malformed string, and the exception escapes the constructor.
            _multicast = new IPEndPoint(IPAddress.Parse(_ip), _port);
        }

        public void Dispose()
        {
            // The handler is removed first, so no new network change starts a rebuild during
            // teardown.
            NetworkChange.NetworkAddressChanged -= _networkChangeHandler;
            if (_udp != null)
            {
                _udp.Close();
                _udp = null;
            }
            lock (_udpSenders)
            {
                foreach (UdpClient udpClient in _udpSenders)
                {
                    udpClient.Close();
                }
            }
            if (_tcpListenerThread != null)
            {
                _tcpListenerThread.Abort();
                _tcpListenerThread = null;
            }

            if (_tcpListener != null)
            {
                _tcpListener.Stop();
                _tcpListener = null;
            }

            lock (_tcpReceiverLock)
            {
                if (_tcpReceiver != null)
                {
                    try { _tcpReceiver.Close(); } catch { }
                    _tcpReceiver = null;
                }
            }

            lock (_tcpSenders)
            {
                foreach (var tcpClient in _tcpSenders)
                {
                    tcpClient.Close();
                }
            }
   
        }
        private void InitUDPReceiver()
        {
            Log.Info("Init UDP Receiver");

            _udp = new UdpClient();
            try
            {
                Log.Info("Set socket options");
                // Address reuse lets several receivers on one machine bind the same port, and each
                // gets the group's datagrams.
                _udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                _udp.Client.ReceiveTimeout = UDP_SEND_RECEIVE_TIMEOUT_MS;
                _udp.ExclusiveAddressUse = false;
                // Binding IPAddress.Any on the stream port and then joining the group delivers the
                // group's datagrams here. A receive timeout surfaces as a SocketException, which
                // Receive logs and turns into null.
                _udp.Client.Bind(new IPEndPoint(IPAddress.Any, _port));

                Log.Info("Join multicast group: " + _ip);
                _udp.JoinMulticastGroup(System.Net.IPAddress.Parse(_ip));
                Log.Info("InitReceiver done");
            }
            catch (System.ObjectDisposedException e) { Console.WriteLine(e.ToString()); Log.Error(e, "Error"); }
            catch (System.Net.Sockets.SocketException e) { Console.WriteLine(e.ToString()); Log.Error(e, "Error"); }
            catch (System.ArgumentNullException e) { Console.WriteLine(e.ToString()); Log.Error(e, "Error"); }
            catch (System.Security.SecurityException e) { Console.WriteLine(e.ToString()); Log.Error(e, "Error");  }
            catch (System.ArgumentException e) { Console.WriteLine(e.ToString()); Log.Error(e, "Error");}
        }

        /// <summary>
        /// Uses the UDP socket when one exists and otherwise reads TCP. A sender, or any socket
        /// error, gets null.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public byte[] Receive()
        {
            try
            {
                if (_receiver && _udp != null)
                {
                    return _udp.Receive(ref _multicast);
                }
                else if (_receiver)
                {
                    return ReceiveTcp();
                }
            }
            catch (System.Net.Sockets.SocketException e)
            {
                Log.Error(e, "Error receiving");
            }
            return null;
        }

        /// <summary>
        /// Reads one complete message from the TCP socket.
        /// Returns null on timeout (no data within ReceiveTimeout) or error.
        /// </summary>
        private byte[] ReceiveTcp()
        {
            TcpClient client;
            lock (_tcpReceiverLock)
            {
                // Only the reference is taken under the lock, so a reconnect can swap clients
                // while this call is still waiting on the old one.
                client = _tcpReceiver;
            }

            if (client == null || client.Client == null || !client.Client.Connected)
            {
                return null;
            }

            try
            {
                // Send puts each message's length in four bytes ahead of it. Bytes are gathered until
                // one whole message is in; a timeout keeps them, and what follows stays for the next call.
                while (_tcpReceived < 4 || _tcpReceived < 4 + BitConverter.ToInt32(_tcpReveiveBuf, 0))
                {
                    int n = client.Client.Receive(_tcpReveiveBuf, _tcpReceived, _tcpReveiveBuf.Length - _tcpReceived, SocketFlags.None);
                    // Zero bytes means the peer closed the connection; the bytes gathered so far
                    // stay buffered.
                    if (n <= 0) return null;
                    _tcpReceived += n;
                }
                byte[] result = new byte[BitConverter.ToInt32(_tcpReveiveBuf, 0)];
                Array.Copy(_tcpReveiveBuf, 4, result, 0, result.Length);
                _tcpReceived -= 4 + result.Length;
                Array.Copy(_tcpReveiveBuf, 4 + result.Length, _tcpReveiveBuf, 0, _tcpReceived);
                return result;
            }
            catch (SocketException ex) when (ex.SocketErrorCode == SocketError.TimedOut)
            {
                // Normal — no data within the receive timeout
                return null;
            }
            catch (Exception)
            {
                // Other error (connection lost, etc.): return null so caller can retry
                return null;
            }

            return null;
        }

        private void InitUDPSender()
        {
            Log.Info("Init UDP Senders");
            lock (_udpSenders)
            {
                // Creates one sender socket per local IPv4 address plus loopback, each bound to
                // that address on the stream port, so every send goes out with that address as its
                // source.
                foreach (var networkInterface in GetNetworkInterfaces())
                {
                    try
                    {
                        UdpClient udpClient = new UdpClient();
                        udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                        udpClient.ExclusiveAddressUse = false;
                        udpClient.Client.SendTimeout = UDP_SEND_RECEIVE_TIMEOUT_MS;

                        udpClient.Client.Bind(new IPEndPoint(networkInterface, _port));

                        _udpSenders.Add(udpClient);

                        Log.Info($"Init UDP Sender @ {networkInterface}:{_port}");
                    }
                    catch (Exception e)
                    {
                        // A failure for one address is printed and that address is skipped; the
                        // other addresses still get a sender.
                        Console.WriteLine(e);
                    }
                }
            }
        }

        public void Send(byte[] msg)
        {
            if (!_receiver)
            {
                lock (_udpSenders)
                {
                    foreach (var udpClient in _udpSenders)
                    {
                        // SendAsync is not awaited, so Send returns before the datagrams leave and
                        // send errors are not observed here.
                        udpClient.SendAsync(msg, msg.Length, _multicast);
                    }
                }

                lock (_tcpSenders)
                {
                    // Clients that are gone are collected here and removed after the loop, since
                    // the list cannot change while it is being enumerated.
                    var disconnected = new List<TcpClient>();
                    foreach (var tcpClient in _tcpSenders)
                    {
                        try
                        {
                            if (tcpClient.Client != null && tcpClient.Client.Connected)
                            {
                                // Each frame is a four-byte length from BitConverter, in machine
                                // byte order, followed by the payload; ReceiveTcp reads this same
                                // layout.
                                tcpClient.Client.Send(BitConverter.GetBytes(msg.Length).Concat(msg).ToArray(), SocketFlags.None);
                            }
                            else
                            {
                                disconnected.Add(tcpClient);
                            }
                        }
                        catch
                        {
                            disconnected.Add(tcpClient);
                        }
                    }

                    foreach (var tcpClient in disconnected)
                    {
                        try { tcpClient.Close(); } catch { }
                        _tcpSenders.Remove(tcpClient);
                    }
                }
            }
        }
    }
}
