/*
 * Runs data-access tests against the database that hibernate.cfg.xml describes. The first test
 * walks the shared session manager through bind, save, flush, transactions, unbind, close and
 * dispose, using Widget as the mapped entity. The second builds its own session factory and pages
 * a QueryOver through NHibernatePageResolver. The third hides the configuration file so that Bind
 * must fail. The first and third tests reuse rows and the configuration file, so they rely on
 * running one at a time.
 */
using System.IO;
using System.Linq;
using FoundationLib.Common.Collections;
using FoundationLib.Data;
using FoundationLib.Data.NHibernate;
using Xunit;

namespace FoundationLib.Tests
{
    public class Widget
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
    }

    // One class, so that the shared session manager is used by one test at a time.
    public class DataTests
    {
        /// <summary>
        /// Counts rows through a LINQ query on the given session, so the result is what the
        /// database returns to that session's query, not what is merely held in memory.
        /// </summary>
        private static int Count(ISession session, string name)
        {
            return session.Query<Widget>().Count(w => w.Name == name);
        }

        [Fact]
        public void SessionManagerBindsSavesQueriesAndCloses()
        {
            ISessionManager manager = NHibernateManager.SessionManager;
            ISession session = manager.Bind();
            // Deletes every widget left by earlier runs so that each count below starts from zero,
            // and the flush sends those deletes at once.
            session.Query<Widget>().ToList().ForEach(session.Delete);
            session.Flush();

            var widget = new Widget { Name = "first" };
            ITransaction transaction = session.BeginTransaction();
            session.Save(widget);
            // The manager's Session is the session that Bind returned, so it tracks the newly
            // saved widget.
            Assert.True(manager.Session.Contains(widget));
            // The configured flush mode is Commit: a query in the transaction does not flush the pending insert.
            Assert.Equal(0, Count(session, "first"));
            transaction.Commit();
            // Once the commit flushes the insert, the same query finds the row.
            Assert.Equal(1, Count(session, "first"));

            // After Evict the widget is detached, so Update has to reattach it before the rename
            // is written on the next flush.
            session.Evict(widget);
            Assert.False(session.Contains(widget));
            widget.Name = "renamed";
            session.Update(widget);
            // SaveOrUpdate on an instance with no id takes the insert path.
            session.SaveOrUpdate(new Widget { Name = "second" });
            session.Flush();
            Assert.Equal(1, Count(session, "renamed"));
            Assert.Equal(1, Count(session, "second"));
            // Only the renamed widget is deleted, so "second" stays in the table.
            session.Delete(widget);
            session.Flush();
            Assert.Equal(0, Count(session, "renamed"));

            transaction = session.BeginTransaction();
            session.Save(new Widget { Name = "kept" });
            transaction.Commit();
            // The insert of "dropped" reaches the database at the flush, and the rollback of the
            // transaction begun above undoes it. Evict then drops the rolled-back object from the
            // session.
            transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
            var dropped = new Widget { Name = "dropped" };
            session.Save(dropped);
            session.Flush();
            session.Transaction.Rollback();
            session.Evict(dropped);
            Assert.Equal(1, Count(session, "kept"));
            Assert.Equal(0, Count(session, "dropped"));

            // Unbind hands back the bound session and leaves nothing bound, so a second Unbind
            // returns null. The returned session stays open and usable until it is closed.
            ISession unbound = manager.Unbind();
            Assert.True(unbound.Contains(widget) == false && Count(unbound, "kept") == 1);
            Assert.Null(manager.Unbind());
            unbound.Close();
            Assert.Throws<System.ObjectDisposedException>(() => Count(unbound, "kept"));

            // Closing through the manager closes the bound session. Reading Session afterwards
            // still yields a working session, as the next assertion shows.
            ISession bound = manager.Bind();
            manager.Close();
            Assert.Throws<System.ObjectDisposedException>(() => Count(bound, "kept"));
            Assert.Equal(1, Count(manager.Session, "kept"));

            // After Dispose nothing is bound, yet Bind works again, so the manager can be reused.
            manager.Dispose();
            Assert.Null(manager.Unbind());
            Assert.Equal(1, Count(manager.Bind(), "kept"));
            manager.Close();
        }

        [Fact]
        public void PageResolverPagesAQueryOver()
        {
            // Uses a separate factory built from the same file, so this test does not touch the
            // shared manager.
            var factory = new global::NHibernate.Cfg.Configuration().Configure("hibernate.cfg.xml").BuildSessionFactory();
            using (var session = factory.OpenSession())
            {
                // The HQL bulk delete removes rows from earlier runs directly in the database.
                session.CreateQuery("delete from Widget where Name like 'page%'").ExecuteUpdate();
                for (int i = 1; i <= 7; i++)
                    session.Save(new Widget { Name = "page" + i });
                session.Flush();

                // Names "page1" to "page7" have single-digit suffixes, so sorting by name gives
                // numeric order.
                var query = session.QueryOver<Widget>().WhereRestrictionOn(w => w.Name).IsLike("page%").OrderBy(w => w.Name).Asc;
                // Create takes a page number from 1 and then a page size. Page 2 of size 3 gives
                // items 4 to 6, and page 3 holds only item 7, so seven items make 3 pages.
                var middle = PagedList<Widget>.Create(new NHibernatePageResolver<Widget>(query), 2, 3);
                // Each resolver gets its own query object, cloned from the first.
                var last = PagedList<Widget>.Create(new NHibernatePageResolver<Widget>(query.Clone()), 3, 3);

                Assert.Equal(new[] { "page4", "page5", "page6" }, middle.Select(w => w.Name));
                Assert.Equal(new[] { "page7" }, last.Select(w => w.Name));
                Assert.Equal(7, middle.TotalItemCount);
                Assert.Equal(3, last.TotalPageCount);
            }
            factory.Dispose();
        }

        [Fact]
        public void AResourceThatNamesNoFileSurfacesAsDataAccessException()
        {
            // Moving the file away makes Bind fail, and the failure surfaces as
            // DataAccessException with the cause kept as its inner exception. A failed Bind leaves
            // nothing bound, so Unbind returns null.
            var manager = new NHibernateSessionManager();
            File.Move("hibernate.cfg.xml", "hibernate.cfg.xml.away");
            try
            {
                var error = Assert.Throws<DataAccessException>(() => manager.Bind());
                Assert.NotNull(error.InnerException);
                Assert.Null(manager.Unbind());
            }
            finally
            {
                // Puts the configuration file back even when an assertion fails, so later tests
                // can still configure the database.
                File.Move("hibernate.cfg.xml.away", "hibernate.cfg.xml");
            }
        }
    }
}
