using System;
using System.Linq;

namespace App
{
    /// <summary>
    /// A local service address: net.pipe://localhost/Domain/BaseUriStaticPart/BaseUriEndPart, each
    /// part escaped and empty parts left out.
    /// </summary>
    public abstract class ServiceUriBase
    {
        private string _domain;
        private string _baseUriStaticPart;
        private string _baseUriEndPart;

        public virtual string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        public virtual string BaseUriStaticPart
        {
            get { return _baseUriStaticPart; }
            set { _baseUriStaticPart = value; }
        }

        public string BaseUriEndPart
        {
            get { return _baseUriEndPart; }
            set { _baseUriEndPart = value; }
        }

        /// <summary>
        /// Sets the domain of this address even where a subclass makes Domain read-only; until it
        /// is set, the address uses Domain.
        /// </summary>
        public void SetDomain(string domain)
        {
            _domain = domain;
        }

        /// <summary>
        /// As SetDomain, for BaseUriStaticPart.
        /// </summary>
        public void SetBaseUriStaticPart(string part)
        {
            _baseUriStaticPart = part;
        }

        public Uri Uri
        {
            get
            {
                string[] parts = { _domain ?? Domain, _baseUriStaticPart ?? BaseUriStaticPart, _baseUriEndPart };
                return new Uri("net.pipe://localhost/" + string.Join("/", parts.Where(p => !string.IsNullOrEmpty(p)).Select(Uri.EscapeDataString)));
            }
        }
    }
}
