/*
 * Base type for mediation settings: subclasses fill the string Extras map and name the Android and
 * iOS builder classes for them.
 */
using GoogleMobileAds.Common;
using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
        public Dictionary<string, string> Extras { get; protected set; }

        public abstract string AndroidMediationExtraBuilderClassName { get; }

        public abstract string IOSMediationExtraBuilderClassName { get; }

        protected MediationExtras() { }
    }
}
