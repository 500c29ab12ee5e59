/*
 * Provides client-side data access for one entity type over HTTP. Each method resolves the
 * subclass's AppUrl through Server.ResolveAppUrlAsync, appends a fixed route such as /get, /add or
 * /remove/range, and sends the request through Server's GET or POST helpers. Query and removal
 * methods accept either a caller-built Expression, which is sent with Type set to Certainly, or a
 * lambda predicate that Converter.SerializeAsync turns into a string and wraps in a new Expression
 * marked Predicted. Every public method catches all exceptions and returns null, default(T) or
 * false instead, so failure reaches callers only as that return value.
 */
namespace com.galnotia.sw.client.proxy.standard {
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using com.galnotia.sw.core;
    using com.galnotia.sw.core.system.linq.expressions.expression;
    using com.galnotia.sw.client.proxy.standard.system;
    using com.galnotia.sw.model;
    using com.galnotia.sw.model.core.data;
    using Expression = com.galnotia.sw.model.core.data.Expression;
    using ExpressionType = com.galnotia.sw.model.core.data.ExpressionType;

    /// <summary>
    /// Subclasses supply only AppUrl. T must derive from BaseClass and have a parameterless
    /// constructor.
    /// </summary>
    public abstract class BaseProxy<T> where T : BaseClass, new() {
        /// <summary>
        /// Key handed to Server.ResolveAppUrlAsync on each call. The resolved address is fetched
        /// again per request and is not stored here.
        /// </summary>
        public abstract string AppUrl {
            get;
        }

        /// <summary>
        /// Waits synchronously on CacheGlobal.CheckAsync through .Result, so constructing a proxy
        /// blocks the calling thread until that check completes.
        /// </summary>
        protected BaseProxy() {
            try {
                if(!CacheGlobal.CheckAsync().Result) {
                    throw new Exception("CacheGlobal could not be loaded");
                }
            } catch {
            } finally {
            }
        }

        public async Task<IList<T>> GetAllAsync() {
            try {
                // Every Server helper call in this class passes false as its last argument. What
                // that flag controls is decided inside Server.
                return await Server.DoHttpGetAsync<IList<T>>($"{await Server.ResolveAppUrlAsync(AppUrl)}/get/all", false);
            } catch {
                return null;
            } finally {
            }
        }
        
        public virtual async Task<T> GetByIdAsync(Guid Id) {
            try {
                // Id is formatted with Server.MediaGuidFormat, so the route becomes the resolved
                // address followed by /get/ and the formatted Guid.
                return await Server.DoHttpGetAsync<T>($"{await Server.ResolveAppUrlAsync(AppUrl)}/get/{Id.ToString(Server.MediaGuidFormat)}", false);
            } catch {
                return default(T);
            } finally {
            }
        }
        
        /// <summary>
        /// Sends a caller-built query. It mutates the caller's object by overwriting Type with
        /// Certainly before posting.
        /// </summary>
        public virtual async Task<IList<T>> GetAsync(Expression Expression) {
            try {
                // A null Expression or a blank ExpressionString returns null without any network
                // call.
                if(Expression == null) return null;
                if(String.IsNullOrWhiteSpace(Expression.ExpressionString)) return null;
                Expression.Type = ExpressionType.Certainly;
                return await Server.DoHttpPostGenericAsync<IList<T>>($"{await Server.ResolveAppUrlAsync(AppUrl)}/get", Expression, false);
            } catch {
                return null;
            } finally {
            }
        }
        
        /// <summary>
        /// Page and PageSize are forwarded unchanged. When omitted, both are sent as 0, and the
        /// server decides how to read 0.
        /// </summary>
        public virtual async Task<IList<T>> GetAsync(Expression<Func<T, bool>> Expression, int Page = 0, int PageSize = 0) {
            try {
                if(Expression == null) return null;
                // Serializes the lambda against T. A blank result returns null before any request
                // is made.
                string ExpressionString = await Converter.SerializeAsync<T>(Expression);
                if(String.IsNullOrWhiteSpace(ExpressionString)) return null;
                // A fresh Expression is built and marked Predicted, which separates serialized
                // lambdas from caller-built queries marked Certainly.
                return await Server.DoHttpPostGenericAsync<IList<T>>($"{await Server.ResolveAppUrlAsync(AppUrl)}/get", new Expression() {
                    ExpressionString = ExpressionString,
                    Type = ExpressionType.Predicted,
                    Page = Page,
                    PageSize = PageSize
                }, false);
            } catch {
                return null;
            } finally {
            }
        }
        
        /// <summary>
        /// Applies the same checks as the list version but posts to /get/one. Every failure maps to
        /// default(T), which is null because BaseClass makes T a reference type.
        /// </summary>
        public virtual async Task<T> GetOneAsync(Expression Expression) {
            try {
                if(Expression == null) return default(T);
                if(String.IsNullOrWhiteSpace(Expression.ExpressionString)) return default(T);
                Expression.Type = ExpressionType.Certainly;
                return await Server.DoHttpPostGenericAsync<T>($"{await Server.ResolveAppUrlAsync(AppUrl)}/get/one", Expression, false);
            } catch {
                return default(T);
            } finally {
            }
        }
        
        /// <summary>
        /// Unlike the list overload of GetAsync, no Page or PageSize is sent.
        /// </summary>
        public virtual async Task<T> GetOneAsync(Expression<Func<T, bool>> Expression) {
            try {
                if(Expression == null) return default(T);
                string ExpressionString = await Converter.SerializeAsync<T>(Expression);
                if(String.IsNullOrWhiteSpace(ExpressionString)) return default(T);
                return await Server.DoHttpPostGenericAsync<T>($"{await Server.ResolveAppUrlAsync(AppUrl)}/get/one", new Expression() {
                    ExpressionString = ExpressionString,
                    Type = ExpressionType.Predicted
                }, false);
            } catch {
                return default(T);
            } finally {
            }
        }
        
        /// <summary>
        /// Deserializes the result as object, so its shape is whatever /get/query returns.
        /// </summary>
        public virtual async Task<object> GetQueryAsync(Expression Expression) {
            try {
                if(Expression == null) return null;
                if(String.IsNullOrWhiteSpace(Expression.ExpressionString)) return null;
                Expression.Type = ExpressionType.Certainly;
                return await Server.DoHttpPostGenericAsync<object>($"{await Server.ResolveAppUrlAsync(AppUrl)}/get/query", Expression, false);
            } catch {
                return null;
            } finally {
            }
        }
        
        public virtual async Task<object> GetQueryAsync(Expression<Func<T, bool>> Expression) {
            try {
                if(Expression == null) return null;
                string ExpressionString = await Converter.SerializeAsync<T>(Expression);
                if(String.IsNullOrWhiteSpace(ExpressionString)) return null;
                return await Server.DoHttpPostGenericAsync<object>($"{await Server.ResolveAppUrlAsync(AppUrl)}/get/query", new Expression() {
                    ExpressionString = ExpressionString,
                    Type = ExpressionType.Predicted
                }, false);
            } catch {
                return null;
            } finally {
            }
        }
        
        /// <summary>
        /// Returns the boolean from Server.DoHttpPostBooleanAsync. An exception from resolving the
        /// URL or from the post becomes false.
        /// </summary>
        public virtual async Task<bool> AddAsync(T Entity) {
            try {
                return await Server.DoHttpPostBooleanAsync($"{await Server.ResolveAppUrlAsync(AppUrl)}/add", Entity, false);
            } catch {
                return false;
            } finally {
            }
        }
        
        /// <summary>
        /// Posts the whole list as one body to /add/range rather than calling AddAsync per entity.
        /// </summary>
        public virtual async Task<bool> AddRangeAsync(IList<T> Entitys) {
            try {
                return await Server.DoHttpPostBooleanAsync($"{await Server.ResolveAppUrlAsync(AppUrl)}/add/range", Entitys, false);
            } catch {
                return false;
            } finally {
            }
        }
        
        public virtual async Task<bool> RemoveAsync(Expression Expression) {
            try {
                if(Expression == null) return false;
                if(String.IsNullOrWhiteSpace(Expression.ExpressionString)) return false;
                // Overwrites Type on the caller's object, as the Expression-based query overloads
                // also do.
                Expression.Type = ExpressionType.Certainly;
                return await Server.DoHttpPostBooleanAsync($"{await Server.ResolveAppUrlAsync(AppUrl)}/remove", Expression, false);
            } catch {
                return false;
            } finally {
            }
        }
        
        /// <summary>
        /// Applies the same serialize, check and wrap steps as the lambda query overloads, then
        /// posts to /remove.
        /// </summary>
        public virtual async Task<bool> RemoveAsync(Expression<Func<T, bool>> Expression) {
            try {
                if(Expression == null) return false;
                string ExpressionString = await Converter.SerializeAsync<T>(Expression);
                if(String.IsNullOrWhiteSpace(ExpressionString)) return false;
                return await Server.DoHttpPostBooleanAsync($"{await Server.ResolveAppUrlAsync(AppUrl)}/remove", new Expression() {
                    ExpressionString = ExpressionString,
                    Type = ExpressionType.Predicted
                }, false);
            } catch {
                return false;
            } finally {
            }
        }
        
        public virtual async Task<bool> RemoveByIdAsync(Guid Id) {
            try {
                // Id travels only in the route, formatted with Server.MediaGuidFormat, so the body
                // is null.
                return await Server.DoHttpPostBooleanAsync($"{await Server.ResolveAppUrlAsync(AppUrl)}/remove/{Id.ToString(Server.MediaGuidFormat)}", null, false);
            } catch {
                return false;
            } finally {
            }
        }
        
        /// <summary>
        /// Posts the entities themselves to /remove/range, not their Ids.
        /// </summary>
        public virtual async Task<bool> RemoveRangeAsync(IList<T> Entitys) {
            try {
                return await Server.DoHttpPostBooleanAsync($"{await Server.ResolveAppUrlAsync(AppUrl)}/remove/range", Entitys, false);
            } catch {
                return false;
            } finally {
            }
        }
        
        public virtual async Task<bool> RemoveAllAsync() {
            try {
                // Sends no filter and no body. The /remove/all route alone names the operation.
                return await Server.DoHttpPostBooleanAsync($"{await Server.ResolveAppUrlAsync(AppUrl)}/remove/all", null, false);
            } catch {
                return false;
            } finally {
            }
        }
        
        /// <summary>
        /// Posts the full entity to /update and returns the server's boolean, or false on any
        /// exception.
        /// </summary>
        public virtual async Task<bool> UpdateAsync(T Entity) {
            try {
                return await Server.DoHttpPostBooleanAsync($"{await Server.ResolveAppUrlAsync(AppUrl)}/update", Entity, false);
            } catch {
                return false;
            } finally {
            }
        }
        
        /// <summary>
        /// Posts the whole list as one body to /update/range.
        /// </summary>
        public virtual async Task<bool> UpdateRangeAsync(IList<T> Entitys) {
            try {
                return await Server.DoHttpPostBooleanAsync($"{await Server.ResolveAppUrlAsync(AppUrl)}/update/range", Entitys, false);
            } catch {
                return false;
            } finally {
            }
        }
    }
}
