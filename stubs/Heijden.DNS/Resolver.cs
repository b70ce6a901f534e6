// Stand-in for Heijden.DNS's Resolver (the library is not served).
// Only the members AltaRio.Core calls (DataCollector's IP address and name server lookups);
// each query is sent by DnsClient to DnsServer (the system's servers when none is set).
using System;
using System.Linq;
using System.Net;
using DnsClient;
using DnsClient.Protocol;

namespace Heijden.DNS
{
    public enum QType
    {
        A = 1,
        NS = 2
    }

    public enum QClass
    {
        IN = 1
    }

    public enum TransportType
    {
        Udp,
        Tcp
    }

    /// <summary>
    /// Sends queries with the settings below (DnsClient's defaults until set). With UseCache on,
    /// answers are kept (by their TTL) for later queries through the same Resolver.
    /// </summary>
    public class Resolver
    {
        private readonly DnsQueryOptions _settings = new DnsQueryOptions();
        private string _dnsServer;
        private LookupClient _client;

        public bool Recursion { set { _settings.Recursion = value; _client = null; } }

        public bool UseCache { set { _settings.UseCache = value; _client = null; } }

        /// <summary>The server's IP address; queries go to its port 53.</summary>
        public string DnsServer { set { _dnsServer = value; _client = null; } }

        /// <summary>Seconds to wait for each answer.</summary>
        public int TimeOut { set { _settings.Timeout = TimeSpan.FromSeconds(value); _client = null; } }

        /// <summary>Further tries after a timeout.</summary>
        public int Retries { set { _settings.Retries = value; _client = null; } }

        public TransportType TransportType { set { _settings.UseTcpOnly = value == TransportType.Tcp; _client = null; } }

        /// <summary>
        /// Sends one query. A DNS error code (such as a name that does not exist) gives a Response
        /// with no records; a timeout or network failure is thrown.
        /// </summary>
        public Response Query(string name, QType qtype, QClass qclass)
        {
            var client = _client ?? (_client = CreateClient());
            return new Response(client.Query(name, (QueryType)(int)qtype, (QueryClass)(int)qclass));
        }

        private LookupClient CreateClient()
        {
            var options = string.IsNullOrEmpty(_dnsServer)
                ? new LookupClientOptions()
                : new LookupClientOptions(new NameServer(IPAddress.Parse(_dnsServer), 53));
            options.Recursion = _settings.Recursion;
            options.UseCache = _settings.UseCache;
            options.Timeout = _settings.Timeout;
            options.Retries = _settings.Retries;
            options.UseTcpOnly = _settings.UseTcpOnly;
            options.ThrowDnsErrors = false;
            return new LookupClient(options);
        }
    }

    /// <summary>
    /// The answer section of a reply: RecordsA holds its A records and RecordsRR all its records.
    /// </summary>
    public class Response
    {
        internal Response(IDnsQueryResponse answer)
        {
            RecordsRR = answer.Answers.Select(record => new RR(record)).ToArray();
            RecordsA = RecordsRR.Select(rr => rr.RECORD).OfType<RecordA>().ToArray();
        }

        public RecordA[] RecordsA { get; }

        public RR[] RecordsRR { get; }
    }

    /// <summary>
    /// One resource record; RECORD is its data.
    /// </summary>
    public class RR
    {
        internal RR(DnsResourceRecord record)
        {
            switch (record)
            {
                case ARecord a:
                    RECORD = new RecordA(a.Address);
                    break;
                case NsRecord ns:
                    RECORD = new Record(ns.NSDName.Value);
                    break;
                default:
                    RECORD = new Record(record.ToString());
                    break;
            }
        }

        public Record RECORD { get; }
    }

    /// <summary>
    /// A record's data in its text form: a name server's name ends with the root dot, as in
    /// "ns1.example.com.".
    /// </summary>
    public class Record
    {
        private readonly string _text;

        internal Record(string text)
        {
            _text = text;
        }

        public override string ToString() => _text;
    }

    public class RecordA : Record
    {
        internal RecordA(IPAddress address) : base(address.ToString())
        {
            Address = address;
        }

        public IPAddress Address { get; }
    }
}
