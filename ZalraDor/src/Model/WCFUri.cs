/*
 * Builds service address objects for three kinds of service from fixed encoded pieces passed
 * through TranslateHelper._. Each factory creates a new instance, sets its domain from one of two
 * shared static name strings and sets a fixed static base part. Only the single-instance factory
 * also sets an end part, taken from the caller. The static names are read each time a factory
 * runs, so reassigning them affects only instances made afterwards.
 */
using System;
using System.Text;

using Common.Core;
using App;

namespace ZalraDor.Model
{
    public sealed class WCFUri : ServiceUriBase
    {
        /// <summary>
        /// Both names are initialised once, when the type is first used; the setters below replace
        /// them for every later factory call in the process.
        /// </summary>
        private static string _appUserName = TranslateHelper._(Encoding.UTF8.GetBytes(""));
        private static string _systemUserName = TranslateHelper._("PenBATRVp6JD37kg2lE83Atm5IouP/U098qnUkAP5YRdZd3OiHq/bN3I9qNJArE65EAw4w7RqXL56AR5GfpAD6A==");
        
        public static string AppUserName
        {
            get { return _appUserName; }
            set { _appUserName = value; }
        }

        public static string SystemUserName
        {
            get { return _systemUserName; }
            set { _systemUserName = value; }
        }

        public WCFUri()
        {}

        /// <summary>
        /// Assigning through this property throws NotSupportedException; the factories set their
        /// values with SetDomain and SetBaseUriStaticPart from the base class instead.
        /// </summary>
        public override string Domain
        {
            get
            {
                return TranslateHelper._("132UeC2ERecLd9z/+RaDscdc/MD094kTR26Ub8wxFw==");
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override string BaseUriStaticPart
        {
            get
            {
                return TranslateHelper._("Rj8N+7778LwQXZqF1FLJ7Pnu9w==");
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The caller's suffix becomes BaseUriEndPart, so two calls with different suffixes give
        /// two distinct addresses under the same domain and static part.
        /// </summary>
        public static WCFUri GetSingleInstanceServiceUri(string suffix)
        {
            WCFUri ret = new WCFUri();
            ret.SetDomain(AppUserName);
            ret.SetBaseUriStaticPart(TranslateHelper._("EVFKn/1dKKRCTXlixlrH/w=="));
            ret.BaseUriEndPart = suffix;
            return ret;
        }

        /// <summary>
        /// Unlike the single-instance address, this one and the error-reporting one use
        /// SystemUserName and set no end part.
        /// </summary>
        public static WCFUri GetLoggingServiceUri()
        {
            WCFUri ret = new WCFUri();
            ret.SetDomain(SystemUserName);
            ret.SetBaseUriStaticPart(TranslateHelper._("rUkF8hjsreI/7ast0O2AgA=="));
            
            return ret;
        }

        public static WCFUri GetErrorReportingServiceUri()
        {
            WCFUri ret = new WCFUri();
            ret.SetDomain(SystemUserName);
            ret.SetBaseUriStaticPart(TranslateHelper._("EnPkt7qWZkgsk1Y2xNOqSQ=="));
            return ret;
        }
    }
}
