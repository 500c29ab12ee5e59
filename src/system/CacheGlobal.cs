/*
 * Keeps one shared CacheGlobal entry, holding client connections and a session, in the Cache.Keys
 * store and fills it on demand. Get and Check test under InitLock whether the entry is missing or
 * has no connections, and if so they call Init. Init disposes the store and adds a placeholder
 * with an empty session. It then takes connections from its argument, else from the settings file
 * read through Entity.Read, else from CreateDefault, which writes a default file. The Async
 * methods only run these on the thread pool, and failures come back as false or null, not
 * exceptions.
 */
using com.galnotia.sw.core.system;
using com.galnotia.sw.core.system.io;
using com.galnotia.sw.model.client.system;
using System;
using System.Collections.Generic;

namespace com.galnotia.sw.client.proxy.standard.system
{
	public class CacheGlobal
	{

        /// <summary>
        /// Name handed to Entity.Read and Entity.Write to locate the stored settings.
        /// </summary>
        private const String CACHEGLOBALFILE = "com.galnotia.sw.client.proxy.standard";

        /// <summary>
        /// Lets one caller at a time test the cache and run Init on it.
        /// </summary>
        private static readonly object InitLock = new object();

        


        //Wrappers start
		//------------------------------------------------------------------------------------------
		public static async System.Threading.Tasks.Task<Boolean> InitAsync(com.galnotia.sw.model.client.system.CacheGlobal CacheGlobal = null)
		{
			// Task.Run moves the blocking work, which may include file reads and writes, off the
			// caller's thread; the Boolean is passed through unchanged.
			return await System.Threading.Tasks.Task.Run(() =>
			{
				return Init(CacheGlobal);
			});
		}
		//------------------------------------------------------------------------------------------
        public static async System.Threading.Tasks.Task<com.galnotia.sw.model.client.system.CacheGlobal> GetAsync()
		{
			return await System.Threading.Tasks.Task.Run(() =>
			{
				return Get();
			});
		}
        //------------------------------------------------------------------------------------------
        public static async System.Threading.Tasks.Task<Boolean> CheckAsync()
		{
			return await System.Threading.Tasks.Task.Run(() =>
			{
				return Check();
			});
		}
        //------------------------------------------------------------------------------------------
        public static async System.Threading.Tasks.Task<Boolean> CreateDefaultAsync()
		{
			return await System.Threading.Tasks.Task.Run(() =>
			{
				return CreateDefault();
			});
		}
		//Wrappers end
		//------------------------------------------------------------------------------------------


		//------------------------------------------------------------------------------------------
		public static Boolean Init(com.galnotia.sw.model.client.system.CacheGlobal CacheGlobal = null)
		{
			// Order matters: the store is emptied and given a placeholder before anything else,
			// the argument is preferred over the file, and the file over a newly created default.
			// Init itself takes no lock, so only calls made through Get and Check are serialised.
			try
            {
                //dispose if necessary
                if (Cache.Keys != null) Cache.Keys.Dispose();

                //initialize CacheGlobal with hardcoded data
                Cache.Keys.Add(new com.galnotia.sw.model.client.system.CacheGlobal()
                {
                    ClientConnections = null,
                    Session = new model.client.system.Session() { Id = System.Guid.Empty, IsAuthenticated = false, IsRegistered = false}
                });

                //if passed init caches with this data
				if (CacheGlobal != null && CacheGlobal?.ClientConnections != null && CacheGlobal?.ClientConnections?.Count > 0)
				{
					// Used only when the argument has at least one connection, and a null Session
					// falls back to an empty one. For example, an argument with two connections
					// and no session leaves the entry with those two connections and a Session
					// whose Id is Guid.Empty.
					Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>().ClientConnections = CacheGlobal.ClientConnections;
                    Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>().Session = CacheGlobal?.Session != null ? CacheGlobal.Session : new model.client.system.Session() { Id = System.Guid.Empty, IsAuthenticated = false, IsRegistered = false };
                }

                //if cache is does still has no data load it from file
                if (Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>() == null || Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>().ClientConnections == null || Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>().ClientConnections?.Count < 1)
				{
					// Reached when no usable argument was given; the stored settings are read from
					// the file named by CACHEGLOBALFILE.
					com.galnotia.sw.model.client.system.CacheGlobal cacheGlobalEntity = Entity.Read<com.galnotia.sw.model.client.system.CacheGlobal>(CACHEGLOBALFILE);
                    //create default config file if necessary
					if (cacheGlobalEntity == null)
					{
						// With no file, CreateDefault writes one and adds a default entry to the
						// store. The value is then taken back from the store, not read again from
						// the file.
						if (CreateDefault())
						{
                            cacheGlobalEntity = Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>();
						}
						else
						{
							throw new Exception("Default Config file could not be created");
						}
					}
                    //if you have access to config file data do set cache
                    if(cacheGlobalEntity != null && cacheGlobalEntity?.ClientConnections != null && cacheGlobalEntity?.ClientConnections?.Count > 0)
                    {
						// The default from CreateDefault holds one connection, so it passes the
						// count test above and is copied in the same way as file data.
						Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>().ClientConnections = cacheGlobalEntity.ClientConnections;
                        Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>().Session = cacheGlobalEntity?.Session != null ? cacheGlobalEntity.Session : new model.client.system.Session() { Id = System.Guid.Empty, IsAuthenticated = false, IsRegistered = false };
                    }
                    else
                    {
						// Thrown when neither the argument, the file nor the default yields a
						// connection.
						throw new Exception("Init returned errors. No config data available at all. We suggest to stop the system imidetly");
                    }
				}
				//==============================================================

				return true;
			}
			catch(Exception ex)
			{
				// Every exception in Init, including the two thrown above, ends here as false, and
				// the store may then hold only the placeholder.
				return false;
			}
			finally
			{
                
            }
		}
        //------------------------------------------------------------------------------------------
		public static com.galnotia.sw.model.client.system.CacheGlobal Get()
		{
			try
			{
				// Lazily initialises when the cached entry is absent or has no connections, so the
				// first Get may read or write the settings file. One caller at a time, as Init empties
				// the shared cache before it fills it again.
				lock (InitLock)
				{
					// Empty means no entry, a null list or a count below one. For example, a list
					// with zero connections gives 0 < 1 and triggers Init.
					if(Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>() == null || Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>().ClientConnections == null || Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>().ClientConnections?.Count < 1)
					{
						// A failed Init becomes a null return through the catch below.
						if(!Init()) throw new Exception("CacheGlobal could not be created");
					}
					return Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>();
				}
			}
			catch (Exception ex)
			{
				return null;
			}
			finally
			{
				
			}
		}
        //------------------------------------------------------------------------------------------
		public static Boolean Check()
		{
			try
			{
				// Same emptiness test as Get, under the same lock, but returns only whether the cache
				// is usable.
				lock (InitLock)
				{
					if(Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>() == null || Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>().ClientConnections == null || Cache.Keys.Get<com.galnotia.sw.model.client.system.CacheGlobal>().ClientConnections?.Count < 1)
					{
						if(!Init()) throw new Exception("CacheGlobal could not be created");
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				return false;
			}
			finally
			{
				
			}
		}
        //------------------------------------------------------------------------------------------
		public static Boolean CreateDefault()
		{
			try
			{		
				// The default holds exactly one connection, built with its parameterless
				// constructor, and an unauthenticated session with Guid.Empty as its id.
				com.galnotia.sw.model.client.system.CacheGlobal cacheGlobal = new com.galnotia.sw.model.client.system.CacheGlobal();
				cacheGlobal.ClientConnections = new List<model.client.system.ClientConnection>();
				cacheGlobal.ClientConnections.Add(new model.client.system.ClientConnection());
				cacheGlobal.Session = new model.client.system.Session() { Id = System.Guid.Empty, IsAuthenticated = false, IsRegistered = false };
				// The entry added to the store refers to the same connection list and Session
				// object as the one written to the file.
				Cache.Keys.Add(new com.galnotia.sw.model.client.system.CacheGlobal()
				{
					ClientConnections = cacheGlobal.ClientConnections,
                    Session = cacheGlobal.Session
				});



				// The store entry stays even when the write fails and false is returned.
				return Entity.Write(cacheGlobal, CACHEGLOBALFILE);
			}
			catch (Exception ex)
			{
				return false;
			}
			finally
			{
				
			}
		}
        //------------------------------------------------------------------------------------------




    }
}
