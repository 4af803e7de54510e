/*
 * Minimal IServiceProvider mapping a type to one service object; graph3d.Init registers its
 * graphics device service here for the ContentManager.
 */
using System;
using System.Collections.Generic;

namespace LaborantLib
{
      public class ServiceContainer : IServiceProvider
      {
            Dictionary<Type, object> services = new Dictionary<Type, object>();

            public void AddService<T>(T service)
            {
                  // Keyed by the generic T, not the runtime type; adding the same T twice throws.
                  services.Add(typeof (T) , service);
            }
            
            public object GetService(Type serviceType)
            {
                  object service;
                  // An unregistered type yields null instead of throwing.
                  services.TryGetValue(serviceType, out service);
                  return service;
                  
            }
      }
}
