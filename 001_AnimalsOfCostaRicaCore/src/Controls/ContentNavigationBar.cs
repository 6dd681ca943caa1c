/*
 * Builds a four-column grid in the constructor and keeps it in step with four bindable properties.
 * Title pushes its text into the label, and each gesture property uses SetGesture to move its
 * TapGestureRecognizer onto the matching icon, taking the previous one off. Nothing inside the bar
 * is bound, so these property-changed callbacks are the only path from a binding to the screen.
 */
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Title bar above the Ordo, Familia and Species lists: back arrow, title, home and info
    /// icons. Each gesture property is attached to its icon, so the view model decides what a tap
    /// does.
    /// </summary>
    public class ContentNavigationBar : ContentView
    {
        /// <summary>
        /// The callback writes straight into titleLabel. The label has no binding of its own, so a
        /// new Title reaches the screen only through this line.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(propertyName: nameof(Title),
                                    returnType: typeof(string),
                                    declaringType: typeof(ContentNavigationBar),
                                    propertyChanged: (bindable, oldValue, newValue) => ((ContentNavigationBar)bindable).titleLabel.Text = (string)newValue);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// The callback receives both the old and the new value, so binding a new recognizer takes
        /// the previous one off the back arrow instead of stacking both.
        /// </summary>
        public static readonly BindableProperty BackGestureProperty =
            BindableProperty.Create(propertyName: nameof(BackGesture),
                                    returnType: typeof(TapGestureRecognizer),
                                    declaringType: typeof(ContentNavigationBar),
                                    propertyChanged: (bindable, oldValue, newValue) => ((ContentNavigationBar)bindable).SetGesture(((ContentNavigationBar)bindable).backImage, oldValue, newValue));

        public TapGestureRecognizer BackGesture
        {
            get => (TapGestureRecognizer)GetValue(BackGestureProperty);
            set => SetValue(BackGestureProperty, value);
        }

        /// <summary>
        /// Works like BackGesture, but for the home icon in column 2.
        /// </summary>
        public static readonly BindableProperty HomeGestureProperty =
            BindableProperty.Create(propertyName: nameof(HomeGesture),
                                    returnType: typeof(TapGestureRecognizer),
                                    declaringType: typeof(ContentNavigationBar),
                                    propertyChanged: (bindable, oldValue, newValue) => ((ContentNavigationBar)bindable).SetGesture(((ContentNavigationBar)bindable).homeImage, oldValue, newValue));

        public TapGestureRecognizer HomeGesture
        {
            get => (TapGestureRecognizer)GetValue(HomeGestureProperty);
            set => SetValue(HomeGestureProperty, value);
        }

        /// <summary>
        /// Works like BackGesture, but for the info icon in column 3.
        /// </summary>
        public static readonly BindableProperty InfoGestureProperty =
            BindableProperty.Create(propertyName: nameof(InfoGesture),
                                    returnType: typeof(TapGestureRecognizer),
                                    declaringType: typeof(ContentNavigationBar),
                                    propertyChanged: (bindable, oldValue, newValue) => ((ContentNavigationBar)bindable).SetGesture(((ContentNavigationBar)bindable).infoImage, oldValue, newValue));

        public TapGestureRecognizer InfoGesture
        {
            get => (TapGestureRecognizer)GetValue(InfoGestureProperty);
            set => SetValue(InfoGestureProperty, value);
        }

        /// <summary>
        /// Created in the constructor, before any bindable property can be set on the instance, so
        /// the property-changed callbacks can use them without a null check.
        /// </summary>
        readonly Label titleLabel;
        readonly Image backImage;
        readonly Image homeImage;
        readonly Image infoImage;

        public ContentNavigationBar()
        {
            // The 30-unit width matches the fixed 30-unit columns, so each icon fills its column.
            backImage = new Image { Source = "ic_keyboard_arrow_left_white", WidthRequest = 30, VerticalOptions = LayoutOptions.Center };
            homeImage = new Image { Source = "ic_home_white", WidthRequest = 30, VerticalOptions = LayoutOptions.Center };
            infoImage = new Image { Source = "ic_info_white", WidthRequest = 30, VerticalOptions = LayoutOptions.Center };
            titleLabel = new Label
            {
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Center
            };

            // The columns are back, title, home and info. The star column takes what is left: on a
            // 360-wide bar, 360 minus 10 padding, 15 spacing and 90 for the icons leaves 245 for
            // the title, which tail-truncates beyond that.
            var grid = new Grid
            {
                ColumnSpacing = 5,
                Padding = new Thickness(5, 0),
                BackgroundColor = Colors.Background,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 30 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 30 },
                    new ColumnDefinition { Width = 30 }
                }
            };
            // Children.Add takes the column, then the row; everything sits in row 0.
            grid.Children.Add(backImage, 0, 0);
            grid.Children.Add(titleLabel, 1, 0);
            grid.Children.Add(homeImage, 2, 0);
            grid.Children.Add(infoImage, 3, 0);

            Content = grid;
        }

        /// <summary>
        /// The type checks skip a null old value on the first assignment and a null new value when
        /// a gesture is cleared, so each icon holds at most the one recognizer from its property.
        /// </summary>
        void SetGesture(View icon, object oldGesture, object newGesture)
        {
            if (oldGesture is TapGestureRecognizer oldTap)
            {
                icon.GestureRecognizers.Remove(oldTap);
            }
            if (newGesture is TapGestureRecognizer newTap)
            {
                icon.GestureRecognizers.Add(newTap);
            }
        }
    }
}
