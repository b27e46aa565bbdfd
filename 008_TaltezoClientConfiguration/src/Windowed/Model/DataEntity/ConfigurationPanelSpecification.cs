/*
 * Holds a panel's name, visibility flag and screen location, all set once by the constructor and
 * only read afterwards.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    using System.Drawing;

    public class ConfigurationPanelSpecification
    {
        private string _name;
        private bool _visible;
        /// <summary>
        /// Point is a struct, so the location is stored as a copy.
        /// </summary>
        private Point _location;

        public ConfigurationPanelSpecification(string name, bool visible, Point location)
        {
            _name = name;
            _visible = visible;
            _location = location;
        }

        public string Name
        {
            get { return _name; }
        }

        public bool Visible
        {
            get { return _visible; }
        }

        public Point Location
        {
            get { return _location; }
        }
    }
}
