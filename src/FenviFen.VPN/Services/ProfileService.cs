/*
 * Keeps profiles as files: each is Profiles/{Name}.xray beside the program, holding the profile's
 * link as text, so a profile saved under an existing name replaces it. GetProfiles reads them back
 * in order of name.
 */
using FenviFen.VPN.MVVM.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FenviFen.VPN.Services;

public class ProfileService
{
    private static readonly string ProfilesPath = Path.Combine(AppContext.BaseDirectory, "Profiles");

    public ProfileService() => Directory.CreateDirectory(ProfilesPath);

    public void SaveProfile(Profile profile) =>
        File.WriteAllText(Path.Combine(ProfilesPath, $"{profile.Name}.xray"), profile.Url.OriginalString);

    public List<Profile> GetProfiles() => Directory.GetFiles(ProfilesPath, "*.xray")
        .Select(file => new Profile
        {
            Name = Path.GetFileNameWithoutExtension(file),
            Url = new Uri(File.ReadAllText(file))
        })
        .OrderBy(profile => profile.Name)
        .ToList();
}
