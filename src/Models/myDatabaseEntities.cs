/*
 * EF context for Items and Users. The null initializer stops EF from creating or checking the
 * schema, so the tables must already exist.
 */
using System.Data.Entity;

namespace MvcApplication2.Models
{
    public class myDatabaseEntities : DbContext
    {
        static myDatabaseEntities()
        {
            Database.SetInitializer<myDatabaseEntities>(null);
        }

        public DbSet<Item> Items { get; set; }
        public DbSet<User> Users { get; set; }
    }
}
