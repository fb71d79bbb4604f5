/*
 * Checks how UserInfo parses and rebuilds its profile string: seven permission flags, one level
 * digit, then a hexadecimal camera mask. Each test builds a user from a literal profile through
 * FromProfile, changes flags, level or camera bits on the object, and compares the string it then
 * reports. Level digits as used here are 0 for Admin, 1 for User and 2 for Guest. The last test
 * also checks that the link between flags and string survives a DataContractSerializer round trip.
 */
using System.IO;
using System.Runtime.Serialization;
using VideoClipBuilder.Common.UserInformation;
using Xunit;

namespace VideoClipBuilder.Common.Tests
{
    public class UserInfoTests
    {
        private static UserInfo FromProfile(string profile)
        {
            UserInfo info = new UserInfo();
            info.ProfileString = profile;
            return info;
        }

        [Fact]
        public void ProfileString_GivesLevelFlagsAndCamerasAndIsRebuiltFromThem()
        {
            // Flags map in order to Settings, Search, OS, Network, Backup, ShutDown and
            // PTZControl; mask 0x5 is binary 101, so cameras 0 and 2 are on.
            UserInfo info = FromProfile("0101101" + "1" + "00000005");

            Assert.Equal(UserLevel.User, info.Level);
            UserAuthority a = info.Authority;
            Assert.Equal(new[] { false, true, false, true, true, false, true },
                new[] { a.Settings, a.Search, a.OS, a.Network, a.Backup, a.ShutDown, a.PTZControl });
            Assert.Equal(new[] { true, false, true, false },
                new[] { info.GetCameraPermission(0), info.GetCameraPermission(1), info.GetCameraPermission(2), info.GetCameraPermission(3) });

            // Setting a flag through Authority changes the profile string read right after, with
            // no separate save step.
            info.Authority.Settings = true;
            Assert.Equal("1101101" + "1" + "00000005", info.ProfileString);
            info.Authority.OS = true;
            Assert.Equal("1111101" + "1" + "00000005", info.ProfileString);
        }

        [Fact]
        public void SetAuthority_RebuildsTheProfileAtOnce()
        {
            UserInfo guest = FromProfile("0001000" + "2" + "00000001");

            // Backup, the fifth flag, is added to the Network flag already set; with na all seven
            // clear while level and mask stay.
            guest.Authority.SetAuthority(UserAuthority.AuthoritySections.Backup);
            Assert.Equal("0001100" + "2" + "00000001", guest.ProfileString);
            guest.Authority.SetAuthority(UserAuthority.AuthoritySections.na);
            Assert.Equal("0000000" + "2" + "00000001", guest.ProfileString);
        }

        [Fact]
        public void ShortAndTwelveCharacterProfiles()
        {
            // A four-character profile reads as Guest with no flags and no cameras.
            UserInfo shortProfile = FromProfile("0101");
            Assert.Equal(UserLevel.Guest, shortProfile.Level);
            Assert.False(shortProfile.Authority.Search || shortProfile.Authority.Network);
            Assert.False(shortProfile.GetCameraPermission(0));

            // Four mask digits 8005 set bits 15, 2 and 0; camera 31 lies beyond them and reads as
            // off.
            UserInfo twelve = FromProfile("0101101" + "1" + "8005");
            Assert.True(twelve.GetCameraPermission(0));
            Assert.True(twelve.GetCameraPermission(2));
            Assert.True(twelve.GetCameraPermission(15));
            Assert.False(twelve.GetCameraPermission(31));
        }

        [Fact]
        public void LevelChange_ClearsTheFlagsThatLevelMayNotHold()
        {
            UserInfo info = FromProfile("1111111" + "0" + "00000003");

            // From all flags on, moving to User clears Settings, OS and ShutDown and keeps Search,
            // Network, Backup and PTZControl.
            info.Level = UserLevel.User;
            Assert.Equal("0101101" + "1" + "00000003", info.ProfileString);
            Assert.False(info.Authority.Settings || info.Authority.ShutDown || info.Authority.OS);
            Assert.False(info.Authority.Settings_UI_Visibility);

            info.Level = UserLevel.Guest;
            Assert.Equal("0001000" + "2" + "00000003", info.ProfileString);
            Assert.Equal(UserLevel.Guest, FromProfile(info.ProfileString).Level);

            // Admin gives every flag but OS in the string, yet OS_UI_Visibility is expected true.
            info.Level = UserLevel.Admin;
            Assert.Equal("1101111" + "0" + "00000003", info.ProfileString);
            Assert.True(info.Authority.OS_UI_Visibility);
        }

        [Fact]
        public void SetCameraPermission_WritesTheMask()
        {
            UserInfo info = FromProfile("0101101" + "1" + "00000005");

            // Camera 1 adds bit 1 to 0x5, giving 0x7; camera 31 then sets the top bit, giving
            // 0x80000007.
            info.SetCameraPermission(1, true);
            Assert.Equal("00000007", info.ProfileString.Substring(8));
            info.SetCameraPermission(31, true);
            Assert.Equal("80000007", info.ProfileString.Substring(8));
            Assert.True(FromProfile(info.ProfileString).GetCameraPermission(31));
            // Camera 32 lies outside the 32-bit mask and changes nothing; -1 applies to every
            // camera, clearing or setting all bits.
            info.SetCameraPermission(32, false);
            Assert.Equal("80000007", info.ProfileString.Substring(8));
            info.SetCameraPermission(-1, false);
            Assert.Equal("00000000", info.ProfileString.Substring(8));
            info.SetCameraPermission(-1, true);
            Assert.Equal("ffffffff", info.ProfileString.Substring(8));
        }

        [Fact]
        public void ANewUser_IsStoredAndReloadedWithEveryCameraOff()
        {
            // A new user's string is Guest with only Network on and an empty mask, and parsing it
            // back gives the same string.
            UserInfo reloaded = FromProfile(new UserInfo().ProfileString);

            Assert.Equal("0001000" + "2" + "00000000", reloaded.ProfileString);
            Assert.False(reloaded.GetCameraPermission(0) || reloaded.GetCameraPermission(31));
        }

        [Fact]
        public void DataContractRoundTrip_KeepsTheUser()
        {
            UserInfo info = new UserInfo();
            info.Name = "bob";
            info.Password = "secret";
            info.Level = UserLevel.User;
            info.Authority.PTZControl = false;
            info.SetCameraPermission(3, true);

            DataContractSerializer serializer = new DataContractSerializer(typeof(UserInfo));
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, info);
            stream.Position = 0;
            UserInfo copy = (UserInfo)serializer.ReadObject(stream);

            Assert.Equal("bob", copy.Name);
            Assert.Equal("secret", copy.Password);
            Assert.Equal(UserLevel.User, copy.Level);
            Assert.Equal(info.ProfileString, copy.ProfileString);
            Assert.False(copy.Authority.PTZControl);
            Assert.True(copy.Authority.Search);
            Assert.True(copy.GetCameraPermission(3));
            Assert.False(copy.GetCameraPermission(2));

            // Changing a flag on the deserialized copy still rebuilds its string: flags 0101000,
            // level 1, mask 0x8 for camera 3.
            copy.Authority.Backup = false;
            Assert.Equal("0101" + "0" + "00" + "1" + "00000008", copy.ProfileString);
        }
    }
}
