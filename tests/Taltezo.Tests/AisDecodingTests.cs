/*
 * Decodes fixed NMEA sentences into AIS message objects and checks their fields, and builds a
 * message 23 and parses it back. It also exercises the predicted path, the ADS status sentence,
 * time averaging and the multi-part store. Positions and angles are held in radians and speeds in
 * metres per second, so assertions convert through Units before comparing with the degrees and
 * knots in the comments. Several tests reuse sentences from AisDataClientTests, so both suites
 * decode the same payloads.
 */
using System;
using Taltezo.Services.Ais;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Nmea;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>
    /// Rules the AIS decoding rests on: the 6-bit armouring, signed and "not available" fields,
    /// and the joining of multi-part messages.
    /// </summary>
    public class AisDecodingTests
    {
        /// <summary>
        /// Appends CR LF, the line ending every NmeaSentence in these tests is given.
        /// </summary>
        private static NmeaSentence Sentence(string text)
        {
            return new NmeaSentence(text + "\r\n");
        }

        /// <summary>
        /// Adds nothing, so GetAdjustedTime below runs AisTime's own code.
        /// </summary>
        private class Clock : AisTime { }

        [Fact]
        public void SignedFieldsAndNotAvailableValuesDecode()
        {
            // Message 1: 33.5 S 70.25 W, SOG 1023, COG 3600, HDG 511 (not available).
            VdlMsg1 west = new VdlMsg1(Sentence("!AIVDM,1,1,,A,13n34MU0?wJvJtQdm<H>4?wp0000,0*31"));
            // The negative latitude and longitude check that signed fields keep their sign. SOG
            // 1023 must decode to NaN, and HDG 511 to the INVALID_HEADING_DEG constant.
            Assert.Equal(-33.5, Units.RadToDeg(west.Position.Latitude), 5);
            Assert.Equal(-70.25, Units.RadToDeg(west.Position.Longitude), 5);
            Assert.True(double.IsNaN(west.SOG));
            Assert.Equal(AisMessage.INVALID_HEADING_DEG, west.HDG);
            Assert.Equal(AisNavigationalStatus.Moored, west.NavigationalStatus);

            VdlMsg1 turning = new VdlMsg1(Sentence(AisDataClientTests.PositionReport));
            // ROTAIS is the raw field, -10 here. ROT only has to keep its sign.
            Assert.Equal(-10, turning.ROTAIS);
            Assert.True(turning.ROT < 0);
        }

        [Fact]
        public void LongRangeReportDecodesItsPositionAndSpeed()
        {
            // Message 27: MMSI 257123450, 33.5 S 70.25 W, 12 kn, COG 90.
            VdlMsg27 msg = new VdlMsg27(Sentence("!AIVDM,1,1,,A,K3m=TN`=KFeRv65`,0*66"));
            Assert.Equal(257123450u, msg.MMSI);
            Assert.Equal(-33.5, Units.RadToDeg(msg.Position.Latitude), 5);
            Assert.Equal(-70.25, Units.RadToDeg(msg.Position.Longitude), 5);
            // SOG is in metres per second, so the expected 12 knots is converted with Knots2mps
            // before comparing.
            Assert.Equal(Units.Knots2mps(12), msg.SOG, 5);
            Assert.Equal(90.0, Units.RadToDeg(msg.COG), 5);
        }

        [Fact]
        public void EncodedPayloadDecodesToTheSameFields()
        {
            Geog topright = new Geog();
            topright.Latitude = Units.DegToRad(60.5);
            topright.Longitude = Units.DegToRad(11.25);
            Geog bottomleft = new Geog();
            bottomleft.Latitude = Units.DegToRad(59.5);
            bottomleft.Longitude = Units.DegToRad(10.0);

            // The arguments are the MMSI, the two corners, the station type, ship type 70, Tx/Rx
            // mode 1, reporting rate 5 and quiet time 3. The sentence is printed and parsed again,
            // so the round trip covers both encoder and decoder.
            NmeaSentence s = VdlMsg23.MakeVDLMsg23(2573000, topright, bottomleft, AisStationType.Sar, 70, 1, 5, 3);
            VdlMsg23 msg = new VdlMsg23(Sentence(s.ToString()));

            Assert.Equal(2573000u, msg.MMSI);
            Assert.Equal(60.5, Units.RadToDeg(msg.TopRightPosition.Latitude), 4);
            Assert.Equal(10.0, Units.RadToDeg(msg.BottomLeftPosition.Longitude), 4);
            Assert.Equal(AisStationType.Sar, msg.StationType);
            Assert.Equal(70, msg.TypeOfShip);
            Assert.Equal(5, msg.ReportingRate);
            Assert.Equal(3, msg.QuietTime);
        }

        [Fact]
        public void AreaWestAndSouthOfZeroEncodesAllBitsAndDecodes()
        {
            Geog topright = new Geog();
            topright.Latitude = Units.DegToRad(-33.0);
            topright.Longitude = Units.DegToRad(-70.0);
            Geog bottomleft = new Geog();
            bottomleft.Latitude = Units.DegToRad(-34.5);
            bottomleft.Longitude = Units.DegToRad(-71.25);

            // Tx/Rx mode 2: transmit on B only.
            NmeaSentence s = VdlMsg23.MakeVDLMsg23(2573000, topright, bottomleft, AisStationType.Sar, 70, 2, 5, 3);
            // s[5] is the payload field and s[6] the fill-bit count: 27 characters × 6 = 162 bits,
            // so 2 fill bits pad the 160-bit message.
            Assert.Equal(27, s[5].Length);                      // 160 bits in 6-bit characters
            Assert.Equal("2", s[6]);
            VdlMsg23 msg = new VdlMsg23(Sentence(s.ToString()));

            Assert.Equal(-33.0, Units.RadToDeg(msg.TopRightPosition.Latitude), 4);
            Assert.Equal(-70.0, Units.RadToDeg(msg.TopRightPosition.Longitude), 4);
            Assert.Equal(-34.5, Units.RadToDeg(msg.BottomLeftPosition.Latitude), 4);
            Assert.Equal(-71.25, Units.RadToDeg(msg.BottomLeftPosition.Longitude), 4);
            // Mode 2 must set only the B flag.
            Assert.True(msg.TxB);
            Assert.False(msg.TxA);
        }

        [Fact]
        public void PredictedPathFollowsANewPositionAndCourse()
        {
            Geog start = new Geog();
            start.Latitude = Units.DegToRad(60.0);
            start.Longitude = Units.DegToRad(10.0);
            // The path must follow each change of course or reference point. Index 0 is the
            // reference point object itself, and index 1 lies ahead along the course.
            VesselInformation vi = new VesselInformation();
            vi.ReferencePoint = start;
            vi.SOG = 10;
            vi.COG = 0;
            Assert.True(vi.PredictedPath[1].Latitude > start.Latitude);   // heading north

            // COG is in radians, so Math.PI is due south.
            vi.COG = Math.PI;
            Assert.True(vi.PredictedPath[1].Latitude < start.Latitude);   // now south

            Geog moved = new Geog();
            moved.Latitude = Units.DegToRad(61.0);
            moved.Longitude = Units.DegToRad(10.0);
            vi.ReferencePoint = moved;
            Assert.Same(moved, vi.PredictedPath[0]);
        }

        [Fact]
        public void StatusSentenceReadsAllItsFields()
        {
            // ADS: tag block, UID, time, alarm, sync state, position source, timing source.
            ADS ads = new ADS(Sentence("$AIADS,,UID1,123456.50,A,1,E,I*4B"), 0);
            Assert.Equal("UID1", ads.Uid);
            // 123456.50 parses as 12:34:56.500. Only TimeOfDay is checked, not the date.
            Assert.Equal(new TimeSpan(0, 12, 34, 56, 500), ads.Time.TimeOfDay);
            Assert.Equal(AlarmStatus.Active, ads.AlarmStatus);
            Assert.Equal(SyncState.UtcIndirect, ads.SyncState);
            Assert.Equal(PositionSource.External, ads.PositionSource);
            Assert.Equal(TimingSource.Internal, ads.TimingSource);
        }

        [Fact]
        public void AveragingClockWithoutSamplesGivesTheBaseTime()
        {
            // With AverageTime on and no samples added, GetAdjustedTime must return its argument
            // unchanged.
            AisTime clock = new Clock();
            clock.AverageTime = true;
            DateTime now = new DateTime(2024, 6, 15, 12, 30, 0, DateTimeKind.Utc);
            Assert.Equal(now, clock.GetAdjustedTime(now));
        }

        [Fact]
        public void PartsJoinOnlyInOrderAndWithinTheirSequence()
        {
            // Pending parts are kept per source, the second argument. A message is returned only
            // when the last part follows its first; every other call returns null.
            AisMessageStore store = new AisMessageStore();
            string[] parts = AisDataClientTests.StaticData;

            // A later part without its first is ignored.
            Assert.Null(store.AddToStore(Sentence(parts[1]), 1));

            // A part of another sequence throws the pending message away.
            Assert.Null(store.AddToStore(Sentence(parts[0]), 1));
            // Part 2 of sequence 4 arriving after part 1 of sequence 3 discards the pending part,
            // so the real part 2 on the next line finds nothing to join.
            Assert.Null(store.AddToStore(Sentence("!AIVDM,2,2,4,A,00000000000,2*20"), 1));
            Assert.Null(store.AddToStore(Sentence(parts[1]), 1));

            // Parts from two sources are kept apart.
            Assert.Null(store.AddToStore(Sentence(parts[0]), 1));
            // Source 2 gets its own pending part 1 without disturbing source 1, whose part 2 then
            // completes the message.
            Assert.Null(store.AddToStore(Sentence(parts[0]), 2));
            VdlMsg5 joined = store.AddToStore(Sentence(parts[1]), 1) as VdlMsg5;
            Assert.NotNull(joined);
            Assert.Equal("TALTEZO TEST", joined.Name);
            Assert.Equal("OSLO", joined.Destination);
            Assert.Equal(8.5, joined.MaxStaticDraught, 5);
            // The ETA carries month, day, hour and minute; the year comes from the current UTC
            // year.
            Assert.Equal(new DateTime(DateTime.UtcNow.Year, 6, 15, 12, 30, 0), joined.ETA);
        }
    }
}
