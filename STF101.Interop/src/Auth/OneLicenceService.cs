/*
 * Adapts a licensing library to IAuthService. The constructor builds a licensing service for an
 * application-version product. Authorize checks a feature out and returns an AuthToken that lasts
 * AuthToken.Lifespan. Release checks a feature in and kills the token, and ReleaseAll checks in
 * everything the service holds.
 */
using System;
using System.Runtime.InteropServices;
using DNV.One.Licensing;
using DNV.One.Licensing.ServiceFactory;
using STF101.BiTools;

namespace STF101.Interop.Auth
{
    [ComVisible(false)]
    public class OneLicenceService : IAuthService
    {
        public string FeatureName { get; private set; }

        private ILicensingService _service;

        public OneLicenceService(string appName, string appVersion)
            : this(appName, appVersion, 0.0f)
        { }

        internal OneLicenceService(string appName, string appVersion, float buildDate)
        {
            // The product name is appName and appVersion joined by a hyphen. FeatureName is
            // rebuilt from the parsed application and version parts.
            var product = new PotentialProduct(appName + "-" + appVersion, "");
            var components = PotentialProduct.ParseFeatureName(product.Name, false);
            FeatureName = components.Application + "-" + components.Version;
            
            var builder = new LicensingServiceConfigurationBuilder(product, true);
            _service = LicensingServiceFactory.CreateService(builder.Build());
        }

        public AuthToken Authorize(string data = null)
        {
            var request = _service.GetLicence(new LicenceRequest());
            _service.CheckoutFeature(request);

            return new AuthToken(this, DateTime.Now.AddMilliseconds(AuthToken.Lifespan), data);
        }

        public bool Check(string data)
        {
            return true;
        }

        public void Release(AuthToken token)
        {
            // The release key comes from this service's hash code and the current UTC file time,
            // so it changes with the moment of the call.
            var releaseRequest = new ReleaseRequest(_handleToBase64(GetHashCode()));
            _service.CheckInFeature(releaseRequest);
            
            token.Kill();
        }

        public void ReleaseAll()
        {
            _service.CheckInAll();
        }

        /// <summary>
        /// Computes handle*517 + fileTime*13 and Base64-encodes the eight bytes of that long.
        /// </summary>
        private static string _handleToBase64(long handle)
        {
            long xx = handle * 517 + DateTime.UtcNow.ToFileTimeUtc() * 13;
            return Convert.ToBase64String(BitConverter.GetBytes(xx));
        }

        private static long _handleFromBase64(string b64)
        {
            return BitConverter.ToInt64(Convert.FromBase64String(b64), 0);
        }

        private static float _floatFromBase64(string b64)
        {
            return BitConverter.ToSingle(Convert.FromBase64String(b64), 0);
        }
    }
}
