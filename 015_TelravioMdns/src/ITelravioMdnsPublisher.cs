/*
 * Contract for advertising one mDNS service: Publish and Unpublish switch IsPublished,
 * PublishReply reports the outcome of a publish, TXT records are edited by key, and SetPort
 * replaces the advertised port.
 */
using System;
using System.Collections.Generic;

namespace Telravio.Mdns
{
    public interface ITelravioMdnsPublisher : IDisposable
    {
        event Action<bool> PublishReply;
        event Action<string> LogEvent;

        bool IsPublished { get; }

        void Publish();
        void Unpublish();

        // Dynamic TXT records. Changing any of them re-announces the service.
        void SetRecord(string key, string value);
        void SetRecords(IDictionary<string, string> records);
        void DeleteRecord(string key);
        string GetRecord(string key);
        void ClearRecords();

        void SetPort(int port);
    }
}
