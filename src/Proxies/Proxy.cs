/*
 * Holds one proxy endpoint parsed from text of the form ip:port, optionally followed by :username
 * and :password.
 */
using System;

namespace AltaRio.Core.Proxies
{
    public class Proxy
    {
        public string Raw { get; set; }
        public string IpAddress { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool Blocked { get; set; }
        public DateTime LastUsed { get; set; }

        public Proxy(string rawProxy)
        {
            Raw = rawProxy;
            // Text with no colon, or with a non-numeric port, throws. Username and Password stay
            // null when absent, and LastUsed starts 15 seconds in the past.
            var ip = rawProxy.Split(':');
            IpAddress = ip[0];
            Port = Convert.ToInt32(ip[1]);
            if (ip.Length > 2)
                Username = ip[2];
            if (ip.Length > 3)
                Password = ip[3];
            LastUsed = DateTime.Now.AddSeconds(-15);
        }

        public Proxy()
        {
        }
    }
}
