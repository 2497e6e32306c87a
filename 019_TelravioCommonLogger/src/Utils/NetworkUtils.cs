/*
 * Lists the machine's active network adapters that support IPv4, with their IPv4 addresses.
 * Adapters that are down, lack IPv4 properties, or have only loopback or IPv6 addresses are left
 * out. Each remaining adapter becomes one NetworkInfo.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Telravio.Common.Logger.Utils.Models;

namespace Telravio.Common.Logger.Utils
{
    public static class NetworkUtils
    {
        public static List<NetworkInfo> GetNetworkInformation()
        {
            var results = new List<NetworkInfo>();

            var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in networkInterfaces)
            {
                // Adapters that are not Up, or support only IPv6, are skipped before any
                // properties are read.
                if (adapter.OperationalStatus == OperationalStatus.Up && adapter.Supports(NetworkInterfaceComponent.IPv4))
                {
                    try
                    {
                        var ipProps = adapter.GetIPProperties();

                        if (ipProps != null)
                        {
                            // An adapter without IPv4 properties is skipped even though it
                            // reported IPv4 support.
                            if(ipProps.GetIPv4Properties() == null)
                            {
                                continue;
                            }

                            var addresses = new List<string>();
                            // For each delimited IP address (v4 and v6) for this network adapter
                            foreach (UnicastIPAddressInformation ip in ipProps.UnicastAddresses)
                            {
                                // Add only IPv4 address values
                                if (ip.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ip.Address))
                                    addresses.Add(ip.Address.ToString());
                            }

                            // An adapter whose addresses are all loopback or IPv6, such as the
                            // loopback interface, adds no entry.
                            if (addresses.Count > 0)
                            {
                                string type = adapter.GetType().Name;
                                string name = adapter.Name;
                                string description = adapter.Description;

                                var result = new NetworkInfo
                                {
                                    Type = type,
                                    Name = name,
                                    Description = description,
                                    IpAddresses = addresses
                                };
                                results.Add(result);
                            }
                        }
                    }
                    catch (NetworkInformationException)
                    {
                    }
                }
            }

            // Empty when no adapter qualifies; never null.
            return results;
        }
    }
}
