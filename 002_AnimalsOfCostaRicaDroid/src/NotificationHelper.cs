/*
 * Posts a local notification that opens MainActivity when tapped. SendLocalNotification builds the
 * launching PendingIntent and passes it to SendLocalNotification_Droid. On Android 8 and later,
 * that method first ensures a channel named after the package exists. It then shows an expandable
 * big-text notification with sound and vibration under the given id.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;

using AnimalsOfCostaRica.Core;
using AnimalsOfCostaRica.Core.Interfaces;
using Android.Support.V4.App;

namespace AnimalsOfCostaRica.Droid
{
    [Preserve(AllMembers = true)]
    public class NotificationHelper : INotificationHelper
    {
        static Context Context => Application.Context;
        
        public void SendLocalNotification(string title, string body)
        {
            Intent intent = new Intent(Context, typeof(MainActivity));
            // SingleTop reuses MainActivity when it is already on top of the task instead of
            // starting another instance.
            intent.SetFlags(ActivityFlags.SingleTop);

            // With request code 2 and UpdateCurrent, a matching PendingIntent from an earlier call
            // is kept and its extras are replaced.
            var pendingIntent =
                PendingIntent.GetActivity(Context, 2, intent,
                    PendingIntentFlags.UpdateCurrent);

            SendLocalNotification_Droid(Context, pendingIntent, title, body);
        }

        /// <summary>
        /// With the default id of 1, each new notification replaces any earlier one still shown.
        /// </summary>
        public void SendLocalNotification_Droid(Context context, PendingIntent pendingIntent, string title, string content, int id = 1)
        {
            NotificationCompat.BigTextStyle bigTextStyle = new NotificationCompat.BigTextStyle();
            bigTextStyle.BigText(content);

            NotificationCompat.Builder builder; 
            var notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                string channelId = Context.ApplicationInfo.PackageName;
                NotificationChannel channel = notificationManager.GetNotificationChannel(channelId);
                // The channel is created only once and looked up afterwards; Android keeps a
                // channel's settings once it is created, so editing these values does not change
                // an existing channel.
                if (channel == null)
                {
                    channel = new NotificationChannel(channelId, 
                        "Animals of Costa Rica Notification Channel", NotificationImportance.High);
                    channel.LightColor = (int)Color.Green;
                    channel.EnableVibration(true);
                    notificationManager.CreateNotificationChannel(channel);
                }

                builder = new NotificationCompat.Builder(context, channelId);
            }
            else
            {
                builder = new NotificationCompat.Builder(context);
            }
            
            Notification notification =
                builder.SetContentTitle(title)
                    .SetContentText(content)
                    .SetContentIntent(pendingIntent)
                    .SetDefaults((int) NotificationDefaults.Sound | (int) NotificationDefaults.Vibrate)
                    .SetSmallIcon(Resource.Drawable.icon)
                    .SetStyle(bigTextStyle)
                    .Build();

            // Assignment leaves AutoCancel as the only flag, so tapping the notification dismisses
            // it.
            notification.Flags = NotificationFlags.AutoCancel;
            
            notificationManager.Notify(id, notification);
        }
    }
}
