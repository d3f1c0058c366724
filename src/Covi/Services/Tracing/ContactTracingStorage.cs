/*
 * Keeps a per-install tracing id and the list of met contacts in Xamarin.Essentials Preferences,
 * with the contacts stored as one JSON array string that every read parses and every add rewrites
 * whole. Clear drops the contacts but keeps the id.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Xamarin.Essentials;

namespace Covi.Services.Tracing
{
    /// <summary>
    /// The device's own tracing id and the contacts it met, kept in the app's local storage.
    /// </summary>
    public class ContactTracingStorage
    {
        private const string DeviceIdKey = "device_id";
        private const string ContactsKey = "contacts";

        public string DeviceId
        {
            get
            {
                var deviceId = Preferences.Get(DeviceIdKey, null);
                if (deviceId == null)
                {
                    // Made once, on the first read, as 32 hex digits without hyphens; later reads
                    // return the stored value.
                    deviceId = Guid.NewGuid().ToString("N");
                    Preferences.Set(DeviceIdKey, deviceId);
                }

                return deviceId;
            }
        }

        public List<Contact> GetContacts()
        {
            // With nothing stored yet, "[]" gives an empty list.
            return JsonSerializer.Deserialize<List<Contact>>(Preferences.Get(ContactsKey, "[]"));
        }

        public void AddContact(string token)
        {
            var contacts = GetContacts();
            contacts.Add(new Contact { Token = token, Timestamp = DateTime.Now });
            Preferences.Set(ContactsKey, JsonSerializer.Serialize(contacts));
        }

        public void Clear()
        {
            Preferences.Remove(ContactsKey);
        }
    }
}
