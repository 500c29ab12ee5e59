/*
 * Gives every derived model its Guid Id, the key entities are matched on.
 */
using System;

namespace com.galnotia.sw.model
{
    public class BaseClass
    {
        public Guid Id { get; set; }
    }
}
