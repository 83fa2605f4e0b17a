/*
 * A serializable solar-system record whose private fields Unity serializes and callers read only
 * through getters. The constructor sets id, name, buy flag, open flag and price. Open, buy and
 * black-hole flags change only through their Change methods. Each Change method stores the new
 * value and then raises the parameterless change event if any handler is subscribed.
 * CallUpdateDataEvent raises the same event without touching data.
 */
using UnityEngine;

namespace DataLayer
{
    [System.Serializable]
    public class DBSolarSystem
    {
        [SerializeField]
        private int _id;
        [SerializeField]
        private string _name;
        [SerializeField]
        private bool _isCanBuy;
        [SerializeField]
        private bool _isOpen; 
        [SerializeField]
        private int _price;
        /// <summary>
        /// The constructor does not set this, so it starts false unless serialized data or
        /// ChangeBlackHoleStatus sets it.
        /// </summary>
        [SerializeField]
        private bool _blackHole;
        #region Property

        public int Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public bool IsCanBuy
        {
            get { return _isCanBuy; }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
        }

        public int Price
        {
            get { return _price; }
        }

        public bool BlackHole
        {
            get { return _blackHole; }
        }
        #endregion

        #region Event
        /// <summary>
        /// Raised after every Change call even when the new value equals the old one.
        /// </summary>
        public event OnSolarSystemDataChanged OnSolarSystemDataChangedEvent;
        #endregion

        #region Function

        public DBSolarSystem(int id, string name, bool isCanBuy, bool isOpen, int price)
        {
            _id = id;
            _name = name;
            _isCanBuy = isCanBuy;
            _isOpen = isOpen;
            _price = price;
        }

        public void ChangeOpenStatus(bool isOpen)
        {
            _isOpen = isOpen;
            // The null check skips the call when nothing is subscribed, because invoking a null
            // event throws a NullReferenceException.
            if (OnSolarSystemDataChangedEvent != null)
            {
                OnSolarSystemDataChangedEvent();
            }
        }

        public void ChangeIsCanBuyStatus(bool isCanBuy)
        {
            _isCanBuy = isCanBuy;
            if (OnSolarSystemDataChangedEvent != null)
            {
                OnSolarSystemDataChangedEvent();
            }
        }

        public void ChangeBlackHoleStatus(bool blackHole)
        {
            _blackHole = blackHole;
            if (OnSolarSystemDataChangedEvent != null)
            {
                OnSolarSystemDataChangedEvent();
            }
        }

        /// <summary>
        /// Lets callers make listeners refresh without changing any field.
        /// </summary>
        public void CallUpdateDataEvent()
        {
            if (OnSolarSystemDataChangedEvent != null)
            {
                OnSolarSystemDataChangedEvent();
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DBSolarSystem item = obj as DBSolarSystem;

            if (item == null)
            {
                return false;
            }

            // Name and the black-hole flag are not compared, so two records that differ only in
            // those are equal.
            return this._id == item._id && this._isCanBuy == item._isCanBuy &&
                this._isOpen == item._isOpen && this._price == item._price;
        }
        #endregion

        #region Delegate

        /// <summary>
        /// Handlers get no arguments, so a listener must read the properties again to learn what
        /// changed.
        /// </summary>
        public delegate void OnSolarSystemDataChanged();
        #endregion
    }
}
