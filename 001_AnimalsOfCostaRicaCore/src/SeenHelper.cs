/*
 * Flips a species cell's seen state: the UI model is updated on the main thread, the Realm record
 * is written on a background task, and the remove callback runs when the cell becomes unseen.
 */
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using Realms;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public static class SeenHelper
    {
        public static void ToggleSeen(this CellModel model, Action<CellModel> remove = null)
        {
            // The new state is computed once, before both dispatches, so the UI and the database
            // receive the same value even though both updates run later.
            bool newState = !model.HasSeen;
            Device.BeginInvokeOnMainThread(() =>
            {
                model.HasSeen = newState;
            });

            Task.Run(() =>
            {
                using (Realm realm = Realm.GetInstance(Constants.RealmConfig))
                {
                    string objectId = model.ObjectId;
                    Species species = realm.Find<Species>(objectId);

                    realm.Write(() =>
                    {
                        species.HasSeen = newState;
                    });
                }
            });

            // The callback runs right away, without waiting for either queued update.
            if (!newState)
            {
                remove?.Invoke(model);
            }
        }
    }
}
