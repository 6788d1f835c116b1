/*
 * A License that holds the licensed type and key given to its constructor and returns them
 * unchanged through its two properties.
 */
using System;
using System.Resources;
using System.Web.UI;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Web;
using System.Web.Caching;

namespace elsaVia
{
    public class ServerLicense : License
    {
        private Type _type;
        private string _key;
        
		public ServerLicense(Type type, string key)
        {
			_type = type;
			_key = key;
        }
        
        public override string LicenseKey
        {
			get {return _key;}
        }
        
        public Type LicensedType
        {
			get {return _type;}
        }
        
        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
