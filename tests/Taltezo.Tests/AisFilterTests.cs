using System.Collections;
using System.Net;
using Taltezo.Services.Ais;
using Taltezo.Services.Ais.Filtering;
using Taltezo.Services.Ais.Filtering.Filters;
using Taltezo.Services.Nmea;
using Xunit;

namespace Taltezo.Tests
{
    public class AisFilterTests
    {
        /// <summary>
        /// A catalogue entry as FilterInfo makes it from FilterConfig.xml: the filter's group is
        /// the group order, and it is configured with the settings.
        /// </summary>
        private static FilterInfo Entry(string id, int order, GroupedFilter filter, string key, string value)
        {
            FilterInfo fi = new FilterInfo();
            fi.ID = id;
            fi.FilterOrder = order;
            fi.Dependencies = new string[0];
            filter.Group = order;
            filter.SetConfiguration(new Hashtable() { { key, value } });
            fi.Filter = filter;
            return fi;
        }

        [Fact]
        public void SpeedFilterDropsTheSlowVesselAndKeepsTheFastOne()
        {
            FilterSet filters = new FilterSet();
            // Knots, written with ENFormat as SOGControl does.
            filters.Filters = new FilterInfo[] { Entry("sog", 5, new SOGFilter(), "minsog", "1.0") };

            AisObjectList list = AisDataClientTests.Receive(filters, 1,
                AisDataClientTests.SlowPositionReport, AisDataClientTests.PositionReport);

            Assert.NotNull(list[257123450u]);
            Assert.Null(list[257555550u]);
        }

        /// <summary>
        /// Filters of one group pass what any of them passes; every group must pass.
        /// </summary>
        [Fact]
        public void GroupsPassOnAnyFilterAndMustAllPass()
        {
            AisMessageStore store = new AisMessageStore();
            store.AddToStore(new NmeaSentence(AisDataClientTests.StaticData[0] + "\r\n"), 1);
            AisMessage cargoShip = store.AddToStore(new NmeaSentence(AisDataClientTests.StaticData[1] + "\r\n"), 1);
            store.AddToStore(new NmeaSentence("!AIVDM,2,1,4,A,53mWtGP00000iQU`001<huN08t5@00000000000N1@52240Ht50000000000,0*13\r\n"), 1);
            AisMessage fishingBoat = store.AddToStore(new NmeaSentence("!AIVDM,2,2,4,A,00000000000,2*20\r\n"), 1);
            AisMessage fast = store.AddToStore(new NmeaSentence(AisDataClientTests.PositionReport + "\r\n"), 1);
            AisMessage slow = store.AddToStore(new NmeaSentence(AisDataClientTests.SlowPositionReport + "\r\n"), 1);
            IPAddress source = IPAddress.Loopback;

            FilterSet filters = new FilterSet();
            filters.Filters = new FilterInfo[] { Entry("ship70", 4, new CargoAndShipFilter(), "cargo", "70") };
            Assert.True(filters.IsValidMessage(null, cargoShip, source));
            Assert.False(filters.IsValidMessage(null, fishingBoat, source));

            filters.Filters = new FilterInfo[] {
                Entry("ship70", 4, new CargoAndShipFilter(), "cargo", "70"),
                Entry("ship30", 4, new CargoAndShipFilter(), "cargo", "30"),
                Entry("sog", 5, new SOGFilter(), "minsog", "1.0") };
            // Static data passes the cargo group, but no speed is known yet.
            Assert.False(filters.IsValidMessage(null, cargoShip, source));
            Assert.False(filters.IsValidMessage(null, fishingBoat, source));
            // The cargo ship passes both groups; the fishing boat passes the cargo group through
            // its own filter but is too slow for the speed group.
            Assert.True(filters.IsValidMessage(null, fast, source));
            Assert.False(filters.IsValidMessage(null, slow, source));
        }

        [Fact]
        public void DuplicateFilterPassesAGroupWithANewSentence()
        {
            // Static data of three vessels; their second parts carry the same padding payload.
            string[] first = {
                AisDataClientTests.StaticData[0],
                "!AIVDM,2,1,4,A,53mWtGP00000iQU`001<huN08t5@00000000000N1@52240Ht50000000000,0*13",
                "!AIVDM,2,1,5,A,53mWuGP00000iQU`001<huN08t5@00000000000N1@52240Ht50000000000,0*13" };
            string[] second = {
                AisDataClientTests.StaticData[1],
                "!AIVDM,2,2,4,A,00000000000,2*20",
                "!AIVDM,2,2,5,A,00000000000,2*21" };
            DuplicateVDLMessageFilter filter = new DuplicateVDLMessageFilter();
            IPAddress source = IPAddress.Loopback;

            for (int i = 0; i < 3; i++)
                Assert.True(filter.TransmitSentences(new NmeaSentence[] {
                    new NmeaSentence(first[i] + "\r\n"), new NmeaSentence(second[i] + "\r\n") }, null, source));
            // The same group again is a repeat.
            Assert.False(filter.TransmitSentences(new NmeaSentence[] {
                new NmeaSentence(first[2] + "\r\n"), new NmeaSentence(second[2] + "\r\n") }, null, source));
        }
    }
}
