// A stand-in for the licensing service, which cannot be reached here. It ALWAYS refuses: every
// licence request throws LicensingException, and no key, setting, date or product lets it grant.
// It holds only what STF101.Interop.Auth.OneLicenceService uses.
using System;

namespace DNV.One.Licensing
{
    public class LicenceRequest { }

    public class ReleaseRequest
    {
        public ReleaseRequest(string handle) { Handle = handle; }
        public string Handle { get; }
    }

    public class LicensingException : Exception
    {
        public LicensingException(string message) : base(message) { }
    }

    /// <summary>Lives here (not in .Interface) because OneLicenceService imports only this namespace and .ServiceFactory.</summary>
    public interface ILicensingService
    {
        Interface.ILicence GetLicence(LicenceRequest request);
        void CheckoutFeature(Interface.ILicence licence);
        void CheckInFeature(ReleaseRequest request);
        void CheckInAll();
    }
}

namespace DNV.One.Licensing.Interface
{
    /// <summary>A granted licence. The stand-in never grants one, so nothing implements it.</summary>
    public interface ILicence { }
}

namespace DNV.One.Licensing.ServiceFactory
{
    public class LicensingServiceConfiguration
    {
        internal LicensingServiceConfiguration(object product) { Product = product; }
        public object Product { get; }
    }

    public class LicensingServiceConfigurationBuilder
    {
        private readonly object _product;

        /// <param name="product">The product asking (its type lives in an assembly this one cannot reference).</param>
        public LicensingServiceConfigurationBuilder(object product, bool flag) { _product = product; }

        public LicensingServiceConfiguration Build() => new(_product);
    }

    public static class LicensingServiceFactory
    {
        public static ILicensingService CreateService(LicensingServiceConfiguration config) => new RefusingService();

        private sealed class RefusingService : ILicensingService
        {
            public Interface.ILicence GetLicence(LicenceRequest request) =>
                throw new LicensingException("Licence refused: this licensing service grants no licence.");

            public void CheckoutFeature(Interface.ILicence licence) =>
                throw new LicensingException("Licence refused: no licence to check out a feature from.");

            public void CheckInFeature(ReleaseRequest request) { }

            public void CheckInAll() { }
        }
    }
}
