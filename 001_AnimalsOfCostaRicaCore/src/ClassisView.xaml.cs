namespace AnimalsOfCostaRica.Core {
    
    
    public partial class ClassisView : global::Xamarin.Forms.ContentView {
        
        public ClassisView() {
            this.InitializeComponent();
        }
    }
}
