/*
 * Extension that flips a cell's favourite flag. It updates the bound model on the main thread,
 * persists the same value to the Realm Species record on a background task, and calls the optional
 * remove callback when the item stops being a favourite.
 */
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using Realms;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public static class FavouriteHelper
    {
        public static void ToggleFavourite(this CellModel model, Action<CellModel> remove = null)
        {
            // Computed once so the UI update and the database write both store the same new value.
            bool isFavourite = !model.IsFavourite;

            Device.BeginInvokeOnMainThread(() =>
            {
                model.IsFavourite = isFavourite;
            });

            Task.Run(() =>
            {
                // The task opens its own Realm instance and disposes it when the task ends.
                using var realm = Realm.GetInstance(Constants.RealmConfig);
                string id = model.ObjectId;
                var item = realm.Find<Species>(id);

                realm.Write(() =>
                {
                    item.IsFavourite = isFavourite;
                });
            });

            // Runs immediately, before the queued UI update and the Realm write have necessarily
            // happened.
            if (!isFavourite)
            {
                remove?.Invoke(model);
            }
        }
    }
}
