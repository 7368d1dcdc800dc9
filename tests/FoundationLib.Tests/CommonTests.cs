/*
 * Exercises the common helpers through their public calls: enum display names, week arithmetic and
 * wording, collections with a duplicate policy and change events, grouped and paged lists, sorting
 * by property path, configured IoC containers, domain events, date and string extensions and a
 * topological sort. The types before the test class are fixtures for these tests. The week and
 * date tests measure from the current clock.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using FoundationLib.Common;
using FoundationLib.Common.Attributes;
using FoundationLib.Common.Calendar;
using FoundationLib.Common.Collections;
using FoundationLib.Common.DependencyInjection;
using FoundationLib.Common.Domain;
using FoundationLib.Common.Extensions;
using Xunit;

namespace FoundationLib.Tests
{
    /// <summary>
    /// Red has a display name for the default category and one for "fr"; Green has none, so its
    /// member name is shown.
    /// </summary>
    public enum Colour
    {
        [EnumDisplayName("Dark red"), EnumDisplayName("fr", "Rouge")]
        Red,
        Green
    }

    /// <summary>
    /// A flags enum where only Read has a display name, so a combination of flags mixes display
    /// names and member names.
    /// </summary>
    [Flags]
    public enum Access
    {
        None = 0,
        [EnumDisplayName("Reading")]
        Read = 1,
        Write = 2
    }

    public class Address { public string City { get; set; } }
    public class Person
    {
        public string Name { get; set; }
        public int Age { get; set; }
        public Address Address { get; set; }
        public List<Person> Needs = new List<Person>();
    }

    /// <summary>
    /// Only sets the duplicate policy that BoxedCollection applies when a value it already holds is
    /// added.
    /// </summary>
    public class UniqueCollection<T> : BoxedCollection<T>
    {
        public UniqueCollection(DuplicateAction action) { DuplicateAction = action; }
    }

    /// <summary>
    /// Reports 25 items and gives the squares of a 1-based page. Page 2 of size 10 is 11 to 20
    /// squared. Page 3 is cut to 21 to 25 by the filter.
    /// </summary>
    public class SquaresResolver : IPageResolver<int>
    {
        public int TotalItemCount { get { return 25; } }
        public IEnumerable<int> GetPageItems(int pageIndex, int pageSize)
        {
            return Enumerable.Range((pageIndex - 1) * pageSize + 1, pageSize).Where(x => x <= 25).Select(x => x * x);
        }
    }

    public class Ping : DomainEvent { }
    /// <summary>
    /// Counts its calls and marks the event handled, so an action that runs after it sees Handled
    /// as true.
    /// </summary>
    public class PingHandler : IDomainEventHandler<Ping>
    {
        public int Count;
        public void Handle(Ping args) { Count++; args.Handled = true; }
    }

    public class CommonTests
    {
        [Fact]
        public void EnumDisplayNamesFollowCategoriesAndFlags()
        {
            Assert.Equal("Dark red", EnumHelper.GetDisplayName(typeof(Colour), Colour.Red));
            Assert.Equal("Rouge", EnumHelper.GetDisplayName(typeof(Colour), "fr", Colour.Red));
            // An unknown category falls back to the member name, not to the default category's
            // display name.
            Assert.Equal("Red", EnumHelper.GetDisplayName(typeof(Colour), "de", Colour.Red));
            Assert.Equal("Green", EnumHelper.GetDisplayName(typeof(Colour), Colour.Green));
            Assert.Equal("", EnumHelper.GetDisplayName(typeof(Colour), (Colour)7));
            Assert.Equal("Reading, Write", EnumHelper.GetDisplayName(typeof(Access), Access.Read | Access.Write));
            Assert.Equal(new[] { "Dark red", "Green" }, EnumHelper.GetDisplayNames(typeof(Colour)));
            Assert.Equal(new[] { "Rouge", "Green" }, EnumHelper.GetDisplayNames(typeof(Colour), "fr"));
            // A whitespace category behaves like the default one.
            Assert.Equal(new[] { "Dark red", "Green" }, EnumHelper.GetDisplayNames(typeof(Colour), " "));
        }

        [Fact]
        public void WeekWordingIsRelativeToThisWeek()
        {
            var formatter = new DefaultWeekOfYearFormatter();
            DateTime today = DateTime.Today;

            // Wording depends only on the difference from this week. 7 days ahead is Next Week, 21
            // days ahead is In 3 Weeks, and 35 days back is 5 Weeks Ago.
            Assert.Equal("This Week", formatter.Format(WeekOfYear.ThisWeek));
            Assert.Equal("Next Week", formatter.Format(new WeekOfYear(today.AddDays(7))));
            Assert.Equal("In 3 Weeks", formatter.Format(new WeekOfYear(today.AddDays(21))));
            Assert.Equal("Last Week", formatter.Format(new WeekOfYear(today.AddDays(-7))));
            Assert.Equal("5 Weeks Ago", formatter.Format(new WeekOfYear(today.AddDays(-35))));
        }

        [Fact]
        public void WeekDifferencesHoldAcrossAYearsEnd()
        {
            var lastOfYear = new WeekOfYear(new DateTime(2026, 12, 31));
            // The difference counts the days between the weeks' first days. A week into the next
            // year is therefore 1 even though the week numbers restart. The year's first day lies
            // 364 days, or -52 weeks, before its last.
            Assert.Equal(1, new WeekOfYear(new DateTime(2027, 1, 7)) - lastOfYear);
            Assert.Equal(-52, new WeekOfYear(new DateTime(2026, 1, 1)) - lastOfYear);
            // ToString gives the same number as the date's WeekOfYear extension.
            Assert.Equal(new DateTime(2026, 3, 4).WeekOfYear().ToString(), new WeekOfYear(new DateTime(2026, 3, 4)).ToString());
        }

        [Fact]
        public void BoxedCollectionsApplyTheirDuplicatePolicyAndRaiseEvents()
        {
            var owner = new object();
            var collection = new AggregateCollection<object, string>(owner, new List<string> { "a" });
            var actions = new List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (s, e) => actions.Add(e.Action);

            // The collection goes from [a] to [a,b], [c,a,b], [c,d,b], [d,b], then [d]. Each of
            // those steps raises one event. The failed Remove, the duplicate Add and the null Add
            // raise none, as the expected event list shows.
            collection.Add("b");
            collection.Insert(0, "c");
            collection[1] = "d";
            collection.RemoveAt(0);
            Assert.True(collection.Remove("b"));
            Assert.False(collection.Remove("x"));
            Assert.Equal(new[] { "d" }, collection);
            // This collection rejects a value it already holds with an ArgumentException.
            Assert.Throws<ArgumentException>(() => collection.Add("d"));
            Assert.Throws<ArgumentNullException>(() => collection.Add(null));
            collection.Clear();

            Assert.Same(owner, collection.Container);
            Assert.Equal(new[] { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Replace,
                NotifyCollectionChangedAction.Remove, NotifyCollectionChangedAction.Remove, NotifyCollectionChangedAction.Reset }, actions);

            // The other policies differ: Ignore drops the second "a" silently, and Allow keeps
            // both.
            var ignoring = new UniqueCollection<string>(DuplicateAction.Ignore) { "a", "a" };
            var allowing = new UniqueCollection<string>(DuplicateAction.Allow) { "a", "a" };
            Assert.Single(ignoring);
            Assert.Equal(2, allowing.Count);
        }

        [Fact]
        public void GroupedListGroupsByKeyAndRemoves()
        {
            var list = new GroupedList<string, int>();
            list.Add("odd", 1);
            list.Add("even", 2);
            list.Add("odd", 3);
            // Removing value 1 leaves "odd" holding 3, so that group keeps its first-seen place. A
            // null key forms a group of its own.
            list.Remove(1);
            list.Add(null, 4);
            list.Add("even", 6);
            list.Add(null, 5);

            Assert.Equal(new[] { "odd", "even", null }, list.Select(g => g.Key));
            Assert.Equal(new[] { 3 }, list.First());
            Assert.Equal(new[] { 2, 6 }, list.ElementAt(1));
            Assert.Equal(new[] { 4, 5 }, list.Last());
        }

        [Fact]
        public void PagedListsComputeTheirPage()
        {
            var numbers = Enumerable.Range(1, 25).ToList();

            // Page 3 of 25 items by 10 holds 21 to 25. StartIndex and EndIndex are the 1-based
            // positions of its first and last items. The page count of 3 is 25 over 10 rounded up.
            var fromList = numbers.ToPagedList(3, 10);
            Assert.Equal(new[] { 21, 22, 23, 24, 25 }, fromList);
            Assert.Equal(21, fromList.StartIndex);
            Assert.Equal(25, fromList.EndIndex);
            Assert.Equal(3, fromList.TotalPageCount);
            Assert.Equal(25, fromList.TotalItemCount);

            // A page index of 0 is treated as page 1.
            var fromQuery = numbers.AsQueryable().ToPagedList(0, 10);
            Assert.Equal(1, fromQuery.PageIndex);
            Assert.Equal(Enumerable.Range(1, 10), fromQuery);
            Assert.Equal(10, fromQuery.EndIndex);

            var fromResolver = PagedList<int>.Create(new SquaresResolver(), 2, 10);
            Assert.Equal(Enumerable.Range(11, 10).Select(x => x * x), fromResolver.Items);
            Assert.Equal(3, fromResolver.TotalPageCount);

            var options = new PagingOptions(3, 20);
            Assert.Equal(40, options.Offset);
            // The items are taken as the page itself and 45 as the total. StartIndex is therefore
            // the offset plus one, even though Skip(40) over 25 numbers is empty.
            var onePage = new PagedList<int>(numbers.Skip(options.Offset), options, 45);
            Assert.Equal(41, onePage.StartIndex);
            Assert.Equal(45, numbers.ToPagedList(2, 5, 45).TotalItemCount);
        }

        [Fact]
        public void AFailingSourceRaisesItsError()
        {
            // Element 2 divides by zero. Both paging paths wrap that error in an
            // InvalidOperationException with the original as its inner exception.
            IEnumerable<int> failing = Enumerable.Range(1, 3).Select(x => 10 / (x - 2));

            Assert.IsType<DivideByZeroException>(Assert.Throws<InvalidOperationException>(() => failing.ToPagedList(1, 2)).InnerException);
            Assert.IsType<DivideByZeroException>(Assert.Throws<InvalidOperationException>(() => failing.AsQueryable().ToPagedList(1, 2)).InnerException);
        }

        [Fact]
        public void SortingOptionsSortByAParsedPropertyPath()
        {
            var people = new[]
            {
                new Person { Name = "b", Address = new Address { City = "Oslo" } },
                new Person { Name = "a", Address = new Address { City = "Bern" } },
                new Person { Name = "c", Address = new Address { City = "Rome" } }
            };

            var byCity = SortingOptions.Parse("Address.City desc");
            Assert.Equal("Address.City", byCity.PropertyName);
            Assert.Equal(SortingDirection.Descending, byCity.Direction);
            // Descending by city gives Rome, Oslo, Bern, so the names come out c, b, a.
            Assert.Equal(new[] { "c", "b", "a" }, people.AsQueryable().OrderBy(byCity).Select(p => p.Name));

            // Parsed from a lambda as descending, then swapped to ascending.
            var byName = SortingOptions.Parse<Person>(x => x.Name, SortingDirection.Descending).SwapDirection();
            Assert.Equal("Name", byName.PropertyName);
            Assert.Equal(new[] { "a", "b", "c" }, people.OrderBy(byName).Select(p => p.Name));

            Assert.Equal(SortingDirection.Ascending, SortingOptions.Parse("Name").Direction);
            // The direction word is matched without regard to case, and a null word means
            // ascending. A blank expression parses to null.
            Assert.Equal(SortingDirection.Descending, SortingOptions.Parse("Name", "DESCENDING").Direction);
            Assert.Equal(SortingDirection.Ascending, SortingOptions.Parse("Name", null).Direction);
            Assert.Null(SortingOptions.Parse(" "));
            Assert.Equal("Address.City", ExpressionHelper.PropertyPathFor<Person, string>(x => x.Address.City));
            Assert.Throws<ArgumentNullException>(() => people.AsQueryable().OrderBy((SortingOptions)null));
        }

        [Fact]
        public void IocManagerCreatesTheConfiguredContainers()
        {
            // The process's first calls, made at once, create each configured container once.
            var firstCalls = Enumerable.Range(0, 4).Select(i => Task.Factory.StartNew(() => IocManager.GetContainer("main"), TaskCreationOptions.LongRunning)).ToArray();
            // Four long-running tasks reach the manager together, and all four must get one
            // instance.
            Assert.Single(Task.WhenAll(firstCalls).Result.Distinct());
            // The test expects two initialisations after asking only for "main". That is, the
            // first call sets up every configured container, here "main" and "other".
            Assert.Equal(2, TestContainer.Initialisations);

            var main = IocManager.GetContainer("main");
            var other = IocManager.GetContainer("other");

            Assert.IsType<TestContainer>(main);
            Assert.True(((TestContainer)main).Initialised);
            Assert.NotSame(main, other);
            Assert.Same(main, IocManager.DefaultContainer);
            Assert.Throws<KeyNotFoundException>(() => IocManager.GetContainer("missing"));
        }

        [Fact]
        public void DomainEventsReachContainerHandlersAndRegisteredActions()
        {
            var container = new TestContainer();
            var handler = new PingHandler();
            container.Add(handler);
            var seen = new List<string>();
            try
            {
                DomainEvents.Container = container;
                DomainEvents.Register<Ping>(p => seen.Add("ping, handled " + p.Handled));
                DomainEvents.Register<IDomainEvent>(p => seen.Add("any"));

                // The container's handler runs before the registered actions, which is why the
                // Ping action reads handled True. The action registered for IDomainEvent also
                // receives the Ping.
                DomainEvents.Raise(new Ping());

                Assert.Equal(1, handler.Count);
                Assert.Equal(new[] { "ping, handled True", "any" }, seen);
            }
            finally
            {
                // Clear(true) also disposes the container, as checked just after. It sits in
                // finally so that a failing assertion does not leave registrations behind for
                // other tests.
                DomainEvents.Clear(true);
            }
            Assert.True(container.Disposed);
            DomainEvents.Container = null;
            // With the actions cleared and no container set, raising reaches nothing, and seen
            // stays at two entries.
            DomainEvents.Raise(new Ping());
            Assert.Equal(2, seen.Count);
        }

        [Fact]
        public void DateTimeHelpersDescribeAndConvert()
        {
            DateTime now = DateTime.Now;
            // The extra minute keeps the span at three days even as a little time passes before
            // the call.
            Assert.Equal("In 3 days", now.AddDays(3).AddMinutes(1).DifferenceFromNow("yyyy-MM-dd"));
            // 90 minutes reads as 2 hours, so hours are not truncated.
            Assert.Equal("2 hours ago", now.AddMinutes(-90).DifferenceFromNow("yyyy-MM-dd"));
            Assert.Equal("1 minute ago", now.AddMinutes(-1).DifferenceFromNow("yyyy-MM-dd"));
            Assert.Equal("Less than 1 day ago", now.AddHours(-5).DifferenceFromNow("yyyy-MM-dd", 7, 4));
            // Beyond the wording range, the date is shown in the given format string instead.
            Assert.Equal(now.AddDays(-10).ToString("yyyy-MM-dd"), now.AddDays(-10).DifferenceFromNow("yyyy-MM-dd"));

            Assert.Equal(new DateTime(2020, 5, 17, 14, 30, 0), DateTimeExtensions.TryCreate("2020-05-17", "14:30"));
            Assert.Null(DateTimeExtensions.TryCreate("not a date", "14:30"));

            var moment = new DateTime(2021, 3, 4, 5, 6, 7);
            Assert.Equal(1614834367, moment.ToUnixTimestamp());
            Assert.Equal(moment, 1614834367.ToDateTime());
            // Half a second before the epoch gives -1, so fractional seconds are floored, not cut
            // toward zero.
            Assert.Equal(-1, new DateTime(1969, 12, 31, 23, 59, 59, 500).ToUnixTimestamp());
        }

        [Fact]
        public void StringHelpersCaseFormatWrapAndParse()
        {
            Assert.Equal("Hello", "hello".ToFirstUpper());
            Assert.Equal("hELLO", "HELLO".ToFirstLower());
            Assert.Equal(" ", " ".ToFirstUpper());
            Assert.Equal("1 and two", "{0} and {1}".FormatWith(1, "two"));
            Assert.Null(((string)null).FormatWith(1));
            // The long word is broken every 3 characters with the given separator, while the short
            // word before it stays whole. Without a separator, Environment.NewLine is used.
            Assert.Equal("ab abc|def|g", "ab abcdefg".Wrap(3, "|"));
            Assert.Equal("abc" + Environment.NewLine + "d", "abcd".Wrap(3));

            var guid = Guid.NewGuid();
            Assert.Equal(guid, guid.ToString().ToGuid());
            Assert.Equal(Guid.Empty, "nope".ToGuid());
            Assert.Throws<FormatException>(() => "nope".ToGuid(true));
        }

        [Fact]
        public void TopologicalSortPutsPredecessorsFirst()
        {
            var a = new Person { Name = "a" };
            var b = new Person { Name = "b" };
            var c = new Person { Name = "c" };
            a.Needs.Add(b);
            b.Needs.Add(c);
            c.Needs.Add(a);
            var d = new Person { Name = "d", Needs = null };

            // a needs b, b needs c, and c needs a. The cycle does not throw, so c, b, a come out
            // with each one's needs first where the cycle allows. d follows, and its null Needs
            // counts as none.
            Assert.Equal(new[] { "c", "b", "a", "d" }, new[] { a, d }.SortTopologically(x => x.Needs).Select(x => x.Name));
        }
    }
}
