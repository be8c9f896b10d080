/*
 * Extension methods that make a Windsor component registration build its settings interface as a
 * DictionaryAdapter over a key-value source. The source can be app settings, a NameValueCollection
 * or an IDictionary. The adapter is created inside a factory method, so it is built whenever the
 * kernel creates the component, as often as its lifestyle asks. One static
 * DictionaryAdapterFactory serves every registration.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using Castle.Components.DictionaryAdapter;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;

namespace PRIRONOR.CertificatePrintouts.Common.CastleWindsor
{
  public static class SettingsComponentRegistrationExtensions
  {
    private static readonly DictionaryAdapterFactory AdapterFactory = new DictionaryAdapterFactory();

    public static ComponentRegistration<TSettings> FromAppSettings<TSettings>(this ComponentRegistration<TSettings> registration)
      where TSettings : class
    {
      // Delegates to FromCollection, which performs the null check on the registration.
      return FromCollection(registration, ConfigurationManager.AppSettings);
    }

    public static ComponentRegistration<TSettings> FromDictionary<TSettings>(this ComponentRegistration<TSettings> registration, IDictionary values)
      where TSettings : class
    {
      if (registration == null)
      {
        throw new ArgumentNullException("registration");
      }
      // The values are captured by the closure and read when the component is resolved, not at
      // registration; a null dictionary is not checked here.
      return registration.UsingFactoryMethod((IKernel k) => AdapterFactory.GetAdapter<TSettings>(values));
    }

    public static ComponentRegistration<TSettings> FromCollection<TSettings>(this ComponentRegistration<TSettings> registration, NameValueCollection values)
      where TSettings : class
    {
      if (registration == null)
      {
        throw new ArgumentNullException("registration");
      }

      // Same pattern as FromDictionary, but over a NameValueCollection.
      return registration.UsingFactoryMethod((IKernel k) => AdapterFactory.GetAdapter<TSettings>(values));
    }
  }
}
