/*
 * Repository interfaces that the controllers receive, with implementations that each create a new
 * myDatabaseEntities on every call. Saving an item uses AddOrUpdate on the key, so a posted
 * existing IID rewrites that row, while signup always inserts.
 */
using System.Data.Entity.Migrations;
using System.Linq;

namespace MvcApplication2.Models
{
    public interface IAddItemsRepository
    {
        void save(Item item);
    }

    public interface IUserRepository
    {
        User find(string email, string password);
    }

    public interface ISignupRepository
    {
        void save(User user);
    }

    public class AddItemsRepository : IAddItemsRepository
    {
        public void save(Item item)
        {
            var db = new myDatabaseEntities();
            // With no key expression, AddOrUpdate matches on IID, so IID 0 adds a new row and an
            // existing IID updates that row.
            db.Items.AddOrUpdate(item);
            db.SaveChanges();
        }
    }

    public class UserRepository : IUserRepository
    {
        public User find(string email, string password)
        {
            // Returns null when no row matches both fields, and PostedUser's callers treat that as
            // a failed login.
            return new myDatabaseEntities().Users.FirstOrDefault(u => u.Email == email && u.Password == password);
        }
    }

    public class SignupRepository : ISignupRepository
    {
        public void save(User user)
        {
            var db = new myDatabaseEntities();
            db.Users.Add(user);
            db.SaveChanges();
        }
    }
}
