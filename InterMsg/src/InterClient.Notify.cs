/*
 * Decodes server notifications and responses for the client. Each handler reads fields from a
 * ByteArray one after another, so its read order must match the order the sender writes them. It
 * then stores the result in client state, raises an InterClientEvent, or both; most payloads are
 * packed into Dictionary<object, object> objects keyed by strings. Client state here means the
 * main character, map ghosts, item definitions, treasure lists, and the chart, board and exchange
 * fields. Several shared collections, such as mMap.mGhosts, mAchList, mFriends, mItems and
 * mItemDesp2, are changed inside a lock on that collection, and ghosts are keyed by the decimal
 * string of their unsigned id. netNotifyMapMeet passes large cloth values to MapMeetSpecialHander
 * for digit decoding, and netNotifyAchieveChange uses CheckBinary to test state bits.
 */
using System;
using System.Collections.Generic;

namespace InterMsg
{
    public partial class InterClient
    {
        /// <summary>
        /// Reads 31 integers, from maxhp through scmax_pres, into a fresh dictionary. Each Add
        /// consumes the next field, so the key order here must stay in step with the sender's
        /// layout.
        /// </summary>
        private void netNotifyAchSysAttrib(ByteArray msg)
        {
            Dictionary<object, object> ach_sys = new Dictionary<object, object>();
            ach_sys.Add("maxhp", msg.readInt());
            ach_sys.Add("maxmp", msg.readInt());
            ach_sys.Add("ac", msg.readInt());
            ach_sys.Add("maxac", msg.readInt());
            ach_sys.Add("mac", msg.readInt());
            ach_sys.Add("maxmac", msg.readInt());
            ach_sys.Add("dc", msg.readInt());
            ach_sys.Add("maxdc", msg.readInt());
            ach_sys.Add("mc", msg.readInt());
            ach_sys.Add("maxmc", msg.readInt());
            ach_sys.Add("sc", msg.readInt());
            ach_sys.Add("maxsc", msg.readInt());
            ach_sys.Add("accuracy", msg.readInt());
            ach_sys.Add("dodge", msg.readInt());
            ach_sys.Add("crit", msg.readInt());
            ach_sys.Add("luck", msg.readInt());
            ach_sys.Add("antipalsy", msg.readInt());
            ach_sys.Add("xixueprob", msg.readInt());
            ach_sys.Add("xixuepres", msg.readInt());
            ach_sys.Add("hp_pres", msg.readInt());
            ach_sys.Add("mp_pres", msg.readInt());
            ach_sys.Add("ac_pres", msg.readInt());
            ach_sys.Add("acmax_pres", msg.readInt());
            ach_sys.Add("mac_pres", msg.readInt());
            ach_sys.Add("macmax_pres", msg.readInt());
            ach_sys.Add("dc_pres", msg.readInt());
            ach_sys.Add("dcmax_pres", msg.readInt());
            ach_sys.Add("mc_pres", msg.readInt());
            ach_sys.Add("mcmax_pres", msg.readInt());
            ach_sys.Add("sc_pres", msg.readInt());
            ach_sys.Add("scmax_pres", msg.readInt());
            // The stored dictionary is replaced whole rather than merged, so no key from an
            // earlier message survives. No event is raised for this update.
            lock (mMainCharacter.mAchAttrib) { mMainCharacter.mAchAttrib = ach_sys; }
        } //end netNotifyAchSysAttrib

        /// <summary>
        /// Applies one achievement update. A non-negative state inserts or replaces the entry in
        /// mAchList and raises CALL_NOTIFY_ACHIEVE_CHANGE; a negative state removes the entry and
        /// raises nothing.
        /// </summary>
        private void netNotifyAchieveChange(ByteArray msg)
        {
            int id = msg.readInt();
            int state = msg.readInt();
            int exp = msg.readInt();
            int flag = msg.readInt();
            lock (mMainCharacter.mAchList)
            {
                if (state >= 0)
                {
                    Dictionary<object, object> ach = new Dictionary<object, object>();
                    ach.Add("id", id);
                    ach.Add("state", state);
                    ach.Add("exp", exp);
                    ach.Add("flag", flag);
                    // showflag becomes 1 only when flag is not 1 and state has its lowest bit set
                    // with the next bit clear. Example with flag 0: state 5 is binary 101 and
                    // gives 1; state 3 is 11 and gives 0; state 1 is a single digit, so
                    // CheckBinary(1, 2) is false and the result is 1.
                    int showflag = 0;
                    if (flag != 1 && CheckBinary(state, 1) && !CheckBinary(state, 2))
                    {
                        showflag = 1;
                    }
                    ach.Add("showflag", showflag);
                    // An existing entry is replaced by the new dictionary rather than edited, so a
                    // listener holding the previous dictionary keeps its old values.
                    if (mMainCharacter.mAchList.ContainsKey(id))
                    {
                        mMainCharacter.mAchList[id] = ach;
                    }
                    else
                    {
                        mMainCharacter.mAchList.Add(id, ach);
                    }
                    InterClientEvent.CALL_NOTIFY_ACHIEVE_CHANGE(ach);
                } //end if(state >= 0)
                else
                {
                    // Removing an id that is not listed changes nothing.
                    if (mMainCharacter.mAchList.ContainsKey(id))
                    {
                        mMainCharacter.mAchList.Remove(id);
                    }
                } //end else

            } //end lock
        } //end netNotifyAchieveChange

        /// <summary>
        /// Reads the character id and exactly three short title slots, then stores them on the
        /// matching ghost. The event fires with the id even when no ghost with that id is on the
        /// map.
        /// </summary>
        private void netNotifyTitleUsed(ByteArray msg)
        {
            uint _charID = msg.readUnsignedInt();
            short[] usedtitles = new short[3];
            usedtitles[0] = msg.readShort();
            usedtitles[1] = msg.readShort();
            usedtitles[2] = msg.readShort();
            lock (mMap.mGhosts)
            {
                if (mMap.mGhosts.ContainsKey(_charID.ToString()))
                {
                    InterGhost ig = mMap.mGhosts[_charID.ToString()];
                    // The new array replaces the ghost's array outright, so all three slots change
                    // together.
                    ig.mUsedTitles = usedtitles;
                }
            }
            InterClientEvent.CALL_NOTIFY_TITLE_USED(_charID);
        } //end netNotifyTitleUsed

        /// <summary>
        /// Adds, updates or removes one title in mTitleDic. Unlike the achievement handler, it
        /// raises CALL_NOTIFY_TITLE_CHANGE in every case, including removals.
        /// </summary>
        private void netNotifyTitleChange(ByteArray msg)
        {
            int id = msg.readInt();
            int state = msg.readInt();
            int exptime = msg.readInt();
            int flag = msg.readInt();
            Dictionary<object, object> d_title = new Dictionary<object, object>();
            d_title.Add("id", id);
            d_title.Add("state", state);
            d_title.Add("exptime", exptime);
            d_title.Add("flag", flag);
            // showflag is decided before mTitleDic changes, so it marks a title id not yet held
            // whose flag is not 1. Example: a first-time id with flag 0 gets 1, and a later
            // message for the same id gets 0.
            int showflag = 0;
            if (flag != 1 && !mMainCharacter.mTitleDic.ContainsKey(id))
            {
                showflag = 1;
            }
            d_title.Add("showflag", showflag);
            if (state >= 0)
            {
                if (mMainCharacter.mTitleDic.ContainsKey(id))
                {
                    // newtitle is 0 only when a held id is updated; both additions and removals
                    // carry 1.
                    d_title.Add("newtitle", 0);
                    mMainCharacter.mTitleDic[id] = d_title;
                }
                else
                {
                    d_title.Add("newtitle", 1);
                    mMainCharacter.mTitleDic.Add(id, d_title);
                }
            }
            else
            {
                // A negative state removes the title, and the dictionary still goes to listeners
                // with that negative state in it.
                d_title.Add("newtitle", 1);
                if (mMainCharacter.mTitleDic.ContainsKey(id))
                {
                    mMainCharacter.mTitleDic.Remove(id);
                }
            }
            InterClientEvent.CALL_NOTIFY_TITLE_CHANGE(d_title);
        } //end netNotifyTitleChange

        /// <summary>
        /// Uses the same 31-field layout and key names as netNotifyAchSysAttrib. The result
        /// replaces mTitleAttributeDic whole, and no event is raised.
        /// </summary>
        private void netNotifyTitleSysAttributeChange(ByteArray msg)
        {
            Dictionary<object, object> tsa = new Dictionary<object, object>();
            tsa.Add("maxhp", msg.readInt());
            tsa.Add("maxmp", msg.readInt());
            tsa.Add("ac", msg.readInt());
            tsa.Add("maxac", msg.readInt());
            tsa.Add("mac", msg.readInt());
            tsa.Add("maxmac", msg.readInt());
            tsa.Add("dc", msg.readInt());
            tsa.Add("maxdc", msg.readInt());
            tsa.Add("mc", msg.readInt());
            tsa.Add("maxmc", msg.readInt());
            tsa.Add("sc", msg.readInt());
            tsa.Add("maxsc", msg.readInt());
            tsa.Add("accuracy", msg.readInt());
            tsa.Add("dodge", msg.readInt());
            tsa.Add("crit", msg.readInt());
            tsa.Add("luck", msg.readInt());
            tsa.Add("antipalsy", msg.readInt());
            tsa.Add("xixueprob", msg.readInt());
            tsa.Add("xixuepres", msg.readInt());
            tsa.Add("hp_pres", msg.readInt());
            tsa.Add("mp_pres", msg.readInt());
            tsa.Add("ac_pres", msg.readInt());
            tsa.Add("acmax_pres", msg.readInt());
            tsa.Add("mac_pres", msg.readInt());
            tsa.Add("macmax_pres", msg.readInt());
            tsa.Add("dc_pres", msg.readInt());
            tsa.Add("dcmax_pres", msg.readInt());
            tsa.Add("mc_pres", msg.readInt());
            tsa.Add("mcmax_pres", msg.readInt());
            tsa.Add("sc_pres", msg.readInt());
            tsa.Add("scmax_pres", msg.readInt());
            mMainCharacter.mTitleAttributeDic = tsa;
        } //end netNotifyTitleSysAttributeChange

        private void netNotifyHPChange(ByteArray msg)
        {
            uint _charID = msg.readUnsignedInt();
            int _hp = msg.readInt();
            int _maxHp = msg.readInt();
            // Negative hp and max hp are clamped to 0 before being stored or sent. Example: hp -15
            // with max 800 becomes 0 and 800.
            if (_hp < 0) _hp = 0;
            if (_maxHp < 0) _maxHp = 0;
            // The main character is matched by id alone and is never looked up in mMap.mGhosts.
            if (_charID == mMainCharacter.mID)
            {
                mMainCharacter.mHp = _hp;
                // The second value is the max HP, for the main character as for ghosts; only hp
                // is sent in the event.
                mMainCharacter.mMaxHp = _maxHp;
            } //end if (_charID == mMainCharacter.mID)
            else
            {
                lock (mMap.mGhosts)
                {
                    // An id that is neither the main character nor a known ghost changes no state,
                    // yet the event below still fires.
                    if (mMap.mGhosts.ContainsKey(_charID.ToString()))
                    {
                        InterGhost ig = mMap.mGhosts[_charID.ToString()];
                        ig.mHp = _hp;
                        ig.mMaxHp = _maxHp;
                    }
                } //end lock (mMap.mGhosts)
            } //end else

            // The event payload holds the uint id and the clamped hp.
            Dictionary<object, object> d_hmmc = new Dictionary<object, object>();
            d_hmmc.Add("id", _charID);
            d_hmmc.Add("hp", _hp);
            InterClientEvent.Call_HPMP_CHANGE(d_hmmc);
        } //end netNotifyHPChange

        /// <summary>
        /// Creates or refreshes a ghost from a map meet message, then raises Call_MAP_MEET with it.
        /// After the id, both branches read the same 15 fields in the same order: type, name,
        /// cloth, weapon, hair, wing, x, y, dir, hp, max hp, show flags, mTeXiao, equip effect and
        /// name height. Any layout change must be made in both branches.
        /// </summary>
        private void netNotifyMapMeet(ByteArray msg)
        {
            uint _charID = msg.readUnsignedInt();
            InterGhost ig;
            lock (mMap.mGhosts)
            {
                if (mMap.mGhosts.ContainsKey(_charID.ToString()))
                {
                    // A known ghost is updated in place, so code already holding that instance
                    // sees the new values.
                    ig = mMap.mGhosts[_charID.ToString()];
                    ig.mID = _charID;
                    ig.mType = msg.readInt();
                    ig.mName = readString(msg);
                    ig.mCloth = msg.readInt();
                    ig.mWeapon = msg.readInt();
                    ig.mHair = msg.readInt();
                    ig.mWing = msg.readInt();
                    ig.mX = msg.readInt();
                    ig.mY = msg.readInt();
                    ig.mDir = msg.readInt();
                    ig.mHp = msg.readInt();
                    ig.mMaxHp = msg.readInt();
                    ig.mShowFlags = msg.readInt();
                    ig.mTeXiao = msg.readInt();
                    ig.mEquipEffect = msg.readInt();
                    ig.mNameHeight = msg.readInt();
                    // A cloth above 100000000 has at least nine digits, so every Substring taken
                    // in MapMeetSpecialHander stays within range. Smaller values are kept exactly
                    // as read.
                    if (ig.mCloth > 100000000)
                    {
                        ig = MapMeetSpecialHander(ig);
                    }
                    // MapMeetSpecialHander returns the same instance. The key equals _charID's
                    // string because mID was just set from it.
                    mMap.mGhosts[ig.mID.ToString()] = ig;
                } //end if
                else
                {
                    ig = new InterGhost();
                    ig.mID = _charID;
                    ig.mType = msg.readInt();
                    ig.mName = readString(msg);
                    ig.mCloth = msg.readInt();
                    ig.mWeapon = msg.readInt();
                    ig.mHair = msg.readInt();
                    ig.mWing = msg.readInt();
                    ig.mX = msg.readInt();
                    ig.mY = msg.readInt();
                    ig.mDir = msg.readInt();
                    ig.mHp = msg.readInt();
                    ig.mMaxHp = msg.readInt();
                    ig.mShowFlags = msg.readInt();
                    ig.mTeXiao = msg.readInt();
                    ig.mEquipEffect = msg.readInt();
                    ig.mNameHeight = msg.readInt();
                    if (ig.mCloth > 100000000)
                    {
                        ig = MapMeetSpecialHander(ig);
                    }

                    // Add is used because the key was just found absent under this same lock.
                    mMap.mGhosts.Add(ig.mID.ToString(), ig);
                } //end else
            }//end lock (mMap.mGhosts)

            // Raised after the lock is released, with the ghost exactly as stored.
            InterClientEvent.Call_MAP_MEET(ig);
        } //end netNotifyMapMeet

        /// <summary>
        /// Decodes a packed cloth value by its decimal digits. Digit 1 picks job, gender and the
        /// two id offsets; digit 2 picks the layout; digits 3 to 5 give the resource type; digits 6
        /// and 7 give the wing; digits 8 and 9 give the mount. Cloth and weapon are then replaced
        /// by resource ids looked up in mItemDesp2, and any tenth digit is ignored.
        /// </summary>
        private InterGhost MapMeetSpecialHander(InterGhost ig)
        {
            int jobOffset = 0;
            int genderOffset = 0;
            int resType = 0;
            // The special flag is set before any decoding, so it is set whatever the digits hold.
            ig.mSpecialMonster = true;
            string jobGenderDigit = ig.mCloth.ToString().Substring(0, 1);
            // Odd leading digits give gender 200 with no gender offset; even ones give gender 201
            // with offset 5000. The pairs 1-2, 3-4 and 5-6 give job 100, 101 and 102 with job
            // offsets 0, 1 and 2. Any other leading digit leaves job and gender as they were and
            // both offsets at 0.
            switch (jobGenderDigit)
            {
                case "1":
                    ig.mGhostJob = 100;
                    ig.mGhostGender = 200;
                    break;
                case "2":
                    ig.mGhostJob = 100;
                    ig.mGhostGender = 201;
                    genderOffset = 5000;
                    break;
                case "3":
                    ig.mGhostJob = 101;
                    ig.mGhostGender = 200;
                    jobOffset = 1;
                    break;
                case "4":
                    ig.mGhostJob = 101;
                    ig.mGhostGender = 201;
                    jobOffset = 1;
                    genderOffset = 5000;
                    break;
                case "5":
                    ig.mGhostJob = 102;
                    ig.mGhostGender = 200;
                    jobOffset = 2;
                    break;
                case "6":
                    ig.mGhostJob = 102;
                    ig.mGhostGender = 201;
                    jobOffset = 2;
                    genderOffset = 5000;
                    break;
            }//end switch
            string dirFramesType = ig.mCloth.ToString().Substring(1, 1);
            string clothAndWeaponType = ig.mCloth.ToString().Substring(2, 3);
            // TryParse leaves resType at 0 when the three digits do not parse, so the lookup
            // falls back to the base item id.
            int.TryParse(clothAndWeaponType, out resType);
            // TryParse assigns its out field even on failure (writing 0), so wing and mount are
            // always overwritten. A leading zero parses normally, so "03" gives 3.
            int.TryParse(ig.mCloth.ToString().Substring(5, 2), out ig.mWing);
            int.TryParse(ig.mCloth.ToString().Substring(7, 2), out ig.mMount);
            // Example: cloth 312345678 gives job 101, gender 200, jobOffset 1, layout "1",
            // resource type 234, wing 56, mount 78; cloth looks up item 30000+1+0+234 = 30235 and
            // weapon 20000+1+234 = 20235.
            switch (dirFramesType)
            {
                // Layout "0" omits jobOffset from the cloth id, so cloth depends only on gender
                // and resource type while the weapon still varies by job.
                case "0":
                    // Example: cloth 205001203 gives gender 201 with offset 5000, job 100 with
                    // offset 0, layout 0, resource type 500, wing 12 and mount 3. Cloth then looks
                    // up 30000+5000+500 = 35500, and weapon looks up 20000+0+500 = 20500.
                    ig.mCloth = mItemDesp2[30000 + genderOffset + resType].mResourceID;
                    // No layout adds genderOffset to a weapon id, so weapons vary only by job
                    // offset and resource type.
                    ig.mWeapon = mItemDesp2[20000 + jobOffset + resType].mResourceID;
                    break;
                case "1":
                    ig.mCloth = mItemDesp2[30000 + jobOffset + genderOffset + resType].mResourceID;
                    ig.mWeapon = mItemDesp2[20000 + jobOffset + resType].mResourceID;
                    break;
                case "2":
                    ig.mCloth = mItemDesp2[30000 + jobOffset + genderOffset + resType].mResourceID;
                    ig.mWeapon = mItemDesp2[20000 + jobOffset + resType].mResourceID;
                    // Layouts 2 and 4 use the same lookups as layouts 1 and 3 and differ only by
                    // setting mZhanShenSpecial to 1.
                    ig.mZhanShenSpecial = 1;
                    break;
                case "3":
                    // Layouts 3 and 4 use bases 430000 for cloth and 420000 for weapon instead of
                    // 30000 and 20000. A layout digit outside 0 to 4 matches no case, which leaves
                    // mCloth at its packed value and mWeapon as read.
                    ig.mCloth = mItemDesp2[430000 + jobOffset + genderOffset + resType].mResourceID;
                    ig.mWeapon = mItemDesp2[420000 + jobOffset + resType].mResourceID;
                    break;
                case "4":
                    ig.mCloth = mItemDesp2[430000 + jobOffset + genderOffset + resType].mResourceID;
                    ig.mWeapon = mItemDesp2[420000 + jobOffset + resType].mResourceID;
                    ig.mZhanShenSpecial = 1;
                    break;
            }//end switch
            // Returns the same instance that was passed in, now modified.
            return ig;
        } //end MapMeetSpecialHander

        /// <summary>
        /// Tests one bit of intFlag using its base-2 string, counting positions from the right with
        /// 1 as the lowest bit. Example: 6 is 110, so position 1 gives false, position 2 gives
        /// true, and position 4 gives false because the string has only three digits.
        /// </summary>
        private Boolean CheckBinary(int intFlag, int rightPosition)
        {
            String binaryStr = Convert.ToString(intFlag, 2);
            // A position past the string's length is a leading zero, so the result is false.
            if (binaryStr.Length >= rightPosition)
            {
                if (binaryStr[binaryStr.Length - rightPosition] == '1')
                {
                    return true;
                }
                return false;
            }
            return false;
        } //end CheckBinary

        /// <summary>
        /// Reads three integers and a string into level, nextreq, levelreq and desp, in that order.
        /// The dictionary goes straight to listeners and nothing is stored on the client.
        /// </summary>
        public void netNotifyVipInfo(ByteArray msg)
        {
            Dictionary<object, object> d_vip = new Dictionary<object, object>();
            d_vip.Add("level", msg.readInt());
            d_vip.Add("nextreq", msg.readInt());
            d_vip.Add("levelreq", msg.readInt());
            d_vip.Add("desp", readString(msg));
            InterClientEvent.Call_NOTIFY_VIP_INFO(d_vip);
        }

        /// <summary>
        /// Like netNotifyIfVip and netNotifyHaveNoVipProps, this reads one integer into a one-key
        /// dictionary and only raises its event.
        /// </summary>
        public void netNotifyVipDrawStatus(ByteArray msg)
        {
            Dictionary<object, object> d_vip = new Dictionary<object, object>();
            d_vip.Add("draw", msg.readInt());
            InterClientEvent.Call_NOTIFY_VIPDRAW_STATUS(d_vip);
        } //end netNotifyVipDrawStatus      

        public void netNotifyIfVip(ByteArray msg)
        {
            Dictionary<object, object> d_vip = new Dictionary<object, object>();
            d_vip.Add("level", msg.readInt());
            InterClientEvent.Call_NOTIFY_IF_VIP(d_vip);
        } //end netNotifyIfVip

        public void netNotifyHaveNoVipProps(ByteArray msg)
        {
            Dictionary<object, object> d_vip = new Dictionary<object, object>();

            d_vip.Add("havevipprop", msg.readInt());
            InterClientEvent.Call_NOTIFY_HAVE_VIP_PROPS(d_vip);
        } //end netNotifyHaveNoVipProps

        public void netNotifyGotoEnd(ByteArray msg)
        {
            // The string is read and discarded; nothing is stored or raised.
            readString(msg);
        } //end netNotifyGotoEnd

        public void netNotifyFreeDirectFly(ByteArray msg)
        {
            // Only stored; no event announces the change.
            mFreeDirectFly = msg.readInt();
        } //end netNotifyFreeDirectFly

        public void netNotifyListTalkList(ByteArray msg)
        {
            string _msg = readString(msg);
            InterClientEvent.Call_NOTIFY_LIST_TALK_LIST(_msg);
        } //end netNotifyListTalkList

        public void netNotifyListTalkContent(ByteArray msg)
        {
            string _msg = readString(msg);
            InterClientEvent.Call_NOTIFY_LIST_TALK_CONTENT(_msg);
        } //end netNotifyListTalkContent

        public void netNotifyListTalkTitle(ByteArray msg)
        {
            Dictionary<object, object> ltt = new Dictionary<object, object>();
            // On the wire the message string comes first, then the integer seed.
            ltt.Add("msg", readString(msg));
            ltt.Add("seed", msg.readInt());
            InterClientEvent.Call_NOTIFY_LIST_TALK_TITLE(ltt);
        } //end netNotifyListTalkTitle

        /// <summary>
        /// Reads target and seed, then six interleaved id and upd pairs, then an info string. The
        /// ids and upds go into two parallel lists, so index i of need_id belongs with index i of
        /// need_upd.
        /// </summary>
        public void netNotifyGuiShowMergeEquip(ByteArray msg)
        {
            Dictionary<object, object> gsme = new Dictionary<object, object>();
            gsme.Add("target_id", msg.readInt());
            gsme.Add("seed", msg.readInt());
            List<object> need_id = new List<object>();
            List<object> need_upd = new List<object>();
            // The count of six is fixed by the layout and is not read from the message.
            for (int i = 0; i < 6; i++)
            {
                need_id.Add(msg.readInt());
                need_upd.Add(msg.readInt());
            }
            gsme.Add("need_id", need_id);
            gsme.Add("need_upd", need_upd);
            gsme.Add("info", readString(msg));
            InterClientEvent.Call_GUI_SHOW_MERGE_EQUIP(gsme);
        } //end netNotifyGuiShowMergeEquip

        public void netNotifyHighFocus(ByteArray msg)
        {
            Dictionary<object, object> nhf = new Dictionary<object, object>();
            // Fields arrive as int, string, int, int, string, matching the order of these Adds.
            nhf.Add("window", msg.readInt());
            nhf.Add("txt", readString(msg));
            nhf.Add("xx", msg.readInt());
            nhf.Add("yy", msg.readInt());
            nhf.Add("goodname", readString(msg));
            InterClientEvent.Call_NOTIFY_HIGH_FOCUS(nhf);
        } //end netNotifyHighFocus

        public void netResProtectItem(ByteArray msg)
        {
            int _resItemPos = msg.readInt();
            InterClientEvent.Call_RES_PROTECT_ITEM(_resItemPos);
        } //end netResProtectItem

        /// <summary>
        /// All 36 integers are read before mItemDesp2 is touched, so the whole message is consumed
        /// even when the type id is unknown or its definition is null. In those cases the plus data
        /// is dropped.
        /// </summary>
        public void netNotifyItemPlusDesp(ByteArray msg)
        {
            int _plusType = msg.readInt();
            int _typeid = msg.readInt();
            int _plusneeded_type = msg.readInt();
            int _plusneeded_param1 = msg.readInt();
            int _plusneeded_param2 = msg.readInt();
            int _plusneeded_param3 = msg.readInt();
            int _plusneeded_param4 = msg.readInt();
            int _plusneeded_param5 = msg.readInt();
            int _plus_ac = msg.readInt();
            int _plus_ac_max = msg.readInt();
            int _plus_mac = msg.readInt();
            int _plus_mac_max = msg.readInt();
            int _plus_dc = msg.readInt();
            int _plus_dc_max = msg.readInt();
            int _plus_mc = msg.readInt();
            int _plus_mc_max = msg.readInt();
            int _plus_sc = msg.readInt();
            int _plus_sc_max = msg.readInt();
            int _plus_luck = msg.readInt();
            int _plus_accuracy = msg.readInt();
            int _plus_dodge = msg.readInt();
            int _plus_curse = msg.readInt();
            int _plus_Crite_rate = msg.readInt();
            int _plus_Anti_Magic = msg.readInt();
            int _plus_Anti_Poison = msg.readInt();
            int _plus_HP_Recover = msg.readInt();
            int _plus_MP_Recover = msg.readInt();
            int _plus_Xixue_prob = msg.readInt();
            int _plus_Xixue_pres = msg.readInt();
            int _plus_Fantan_prob = msg.readInt();
            int _plus_Fantan_pres = msg.readInt();
            int _plus_MaxHP = msg.readInt();
            int _plus_MaxMP = msg.readInt();
            int _plus_MaxHp_Pres = msg.readInt();
            int _plus_MaxMp_Pres = msg.readInt();
            int _plus_coma = msg.readInt();  
            lock (mItemDesp2)
            {
                if (mItemDesp2.ContainsKey(_typeid))
                {
                    InterItemDef _item_def = mItemDesp2[_typeid];
                    if (_item_def != null)
                    {
                        InterItemPlusDef item_plus_def = new InterItemPlusDef();
                        item_plus_def.mItemPlusDef = _plusType;
                        item_plus_def.mItemTypeID = _typeid;
                        item_plus_def.mNeedType = _plusneeded_type;
                        item_plus_def.mNeedParam1 = _plusneeded_param1;
                        item_plus_def.mNeedParam2 = _plusneeded_param2;
                        item_plus_def.mNeedParam3 = _plusneeded_param3;
                        item_plus_def.mNeedParam4 = _plusneeded_param4;
                        item_plus_def.mNeedParam5 = _plusneeded_param5;
                        item_plus_def.mAC = _plus_ac;
                        item_plus_def.mACMax = _plus_ac_max;
                        item_plus_def.mMAC = _plus_mac;
                        item_plus_def.mMACMax = _plus_mac_max;
                        item_plus_def.mDC = _plus_dc;
                        item_plus_def.mDCMax = _plus_dc_max;
                        item_plus_def.mMC = _plus_mc;
                        item_plus_def.mMCMax = _plus_mc_max;
                        item_plus_def.mSC = _plus_sc;
                        item_plus_def.mSCMax = _plus_sc_max;
                        item_plus_def.mLuck = _plus_luck;
                        // Fields are assigned in a different order from the reads; for example,
                        // curse is read after dodge but set here after luck. Only the read order
                        // above has to match the wire.
                        item_plus_def.mCurse = _plus_curse;
                        item_plus_def.Accuracy = _plus_accuracy;
                        item_plus_def.Dodge = _plus_dodge;
                        item_plus_def.mCriteRate = _plus_Crite_rate;
                        item_plus_def.AntiMagic = _plus_Anti_Magic;
                        item_plus_def.AntiPosion = _plus_Anti_Poison;
                        item_plus_def.HpRecover = _plus_HP_Recover;
                        item_plus_def.MpRecover = _plus_MP_Recover;
                        item_plus_def.XixueProb = _plus_Xixue_prob;
                        item_plus_def.XixuePres = _plus_Xixue_pres;
                        item_plus_def.FantanProb = _plus_Fantan_prob;
                        item_plus_def.FantanPres = _plus_Fantan_pres;
                        item_plus_def.MaxHP = _plus_MaxHP;
                        item_plus_def.MaxMP = _plus_MaxMP;
                        item_plus_def.MaxHPPres = _plus_MaxHp_Pres;
                        item_plus_def.MaxMPPres = _plus_MaxMp_Pres;
                        item_plus_def.mComatEffectiveness = _plus_coma;
                        // Entries are appended, so a repeated message for the same type adds
                        // another entry instead of replacing one.
                        _item_def.mPlusA.Add(item_plus_def);
                    }//end if (_item_def != null)
                }//end if (mItemDesp2.ContainsKey(_typeid))
            }
        } //end netNotifyItemPlusDesp

        /// <summary>
        /// Reads a list type, one integer that is skipped, and an entry count, then rebuilds the
        /// list that type selects. Types 1 to 4 read type id, name and color for each entry; type 5
        /// reads type id, name and a position and removes the item held there. Any other type reads
        /// nothing after the header.
        /// </summary>
        public void netNotifyTreasuresList(ByteArray msg)
        {

            int tListType = msg.readInt();
            msg.readInt();
            int tNewNum = msg.readInt();
            int i = 0;
            Dictionary<object, object> trData = new Dictionary<object, object>();
            if (1 == tListType)
            {
                // The old find-result list is emptied before being dropped, so code still holding
                // it sees no entries. Lists 2 to 4 are only dropped, so other holders keep their
                // old contents.
                mTreasureFindResult.Clear();
                mTreasureFindResult = null;
                mTreasureFindResult = new List<object>();
                // A count of 0 or less leaves the new list empty.
                for (i = 0; i < tNewNum; i++)
                {
                    trData = new Dictionary<object, object>();
                    trData.Add("type_id", msg.readInt());
                    trData.Add("treasure_name", readString(msg));
                    trData.Add("treasure_color", msg.readInt());
                    mTreasureFindResult.Add(trData);
                }
            }//end if
            else if (2 == tListType)
            {
                mTreasureList = null;
                mTreasureList = new List<object>();
                for (i = 0; i < tNewNum; i++)
                {
                    trData = new Dictionary<object, object>();
                    trData.Add("type_id", msg.readInt());
                    trData.Add("treasure_name", readString(msg));
                    trData.Add("treasure_color", msg.readInt());
                    mTreasureList.Add(trData);
                }
            }//end else if
            else if (3 == tListType)
            {
                mTreasureRecentList = null;
                mTreasureRecentList = new List<object>();
                for (i = 0; i < tNewNum; i++)
                {
                    trData = new Dictionary<object, object>();
                    trData.Add("type_id", msg.readInt());
                    trData.Add("treasure_name", readString(msg));
                    trData.Add("treasure_color", msg.readInt());
                    mTreasureRecentList.Add(trData);
                }
            }//end else if
            else if (4 == tListType)
            {
                mTreasureFindNews = null;
                mTreasureFindNews = new List<object>();
                for (i = 0; i < tNewNum; i++)
                {
                    trData = new Dictionary<object, object>();
                    trData.Add("type_id", msg.readInt());
                    trData.Add("treasure_name", readString(msg));
                    trData.Add("treasure_color", msg.readInt());
                    mTreasureFindNews.Add(trData);
                }
                // Of the types that replace a list, only type 4 raises an event. The event carries
                // null, so the entries are reachable only through mTreasureFindNews.
                InterClientEvent.Call_NOTIFY_TREASURE_FIND_NEWS(null);
            }//end else if
            else if (5 == tListType)
            {
                for (i = 0; i < tNewNum; i++)
                {
                    trData = new Dictionary<object, object>();
                    trData.Add("type_id", msg.readInt());
                    trData.Add("treasure_name", readString(msg));
                    trData.Add("position", msg.readInt());
                    // The lock is taken once per entry, and positions not present in mItems are
                    // skipped.
                    lock (mMainCharacter.mItems)
                    {
                        if (mMainCharacter.mItems.ContainsKey(trData["position"]))
                        {
                            mMainCharacter.mItems.Remove(trData["position"]);
                        }

                    }
                }//end for
                // Raised once after all positions are processed, even when the count is 0.
                InterClientEvent.Call_NOTIFY_TREASURE_DEPOT_UPDATE(null);
            }
        } //end netNotifyTreasuresList

        public void netNotifyBlackBoard(ByteArray msg)
        {
            int _flags = msg.readInt();
            string _title = readString(msg);
            string _txt = readString(msg);
            // All three fields are stored before the event, which carries null, so the new board
            // contents are reachable only through these fields.
            mBlackBoardFlags = _flags;
            mBlackBoardTitle = _title;
            mBlackBoardMsg = _txt;
            InterClientEvent.Call_BLACK_BOARD_NOTIFY(null);
        } //end netNotifyBlackBoard

        /// <summary>
        /// Adds, updates or removes one friend, keyed by name. A negative title removes a listed
        /// friend and is ignored for an unlisted one. No event is raised here; netNotifyFriendFresh
        /// raises the refresh.
        /// </summary>
        public void netNotifyFriendChange(ByteArray msg)
        {
            string _name = readString(msg);
            int _title = msg.readInt();
            int _online_state = msg.readInt();
            int _job = msg.readInt();
            int _level = msg.readInt();
            int _rebornlevel = msg.readInt();
            int _gender = msg.readInt();
            int _coma = msg.readInt();
            lock (mMainCharacter.mFriends)
            {
                if (mMainCharacter.mFriends.ContainsKey(_name))
                {
                    if (_title < 0)
                    {
                        mMainCharacter.mFriends.Remove(_name);
                    }//end if (_title < 0) 
                    else
                    {
                        // The existing dictionary is edited in place, so references held elsewhere
                        // see the new values, and its name key stays as first stored.
                        Dictionary<object, object> dic = (Dictionary<object, object>)(mMainCharacter.mFriends[_name]);
                        dic["title"] = _title;
                        dic["online_state"] = _online_state;
                        dic["job"] = _job;
                        dic["level"] = _level;
                        dic["rebornlevel"] = _rebornlevel;
                        dic["gender"] = _gender;
                        dic["comat_effectiveness"] = _coma;
                    }//end else
                }//end if (mMainCharacter.mFriends.ContainsKey(_name))
                else if (_title >= 0)
                {
                    Dictionary<object, object> dic = new Dictionary<object, object>();
                    dic.Add("name", _name);
                    dic.Add("title", _title);
                    dic.Add("online_state", _online_state);
                    dic.Add("job", _job);
                    dic.Add("level", _level);
                    dic.Add("rebornlevel", _rebornlevel);
                    dic.Add("gender", _gender);
                    dic.Add("comat_effectiveness", _coma);
                    // The key was just checked to be absent, so this indexer assignment acts as an
                    // add.
                    mMainCharacter.mFriends[_name] = dic;
                }//end else if
            }//end lock (mMainCharacter.mFriends)
        } //end netNotifyFriendChange

        public void netNotifyFriendFresh(ByteArray msg)
        {
            // The message body is not read; the handler only raises the refresh event with null.
            InterClientEvent.Call_RES_FRIEND_FRESH(null);
        } //end netNotifyFriendFresh

        public void netNotifyGuiOpenPanel(ByteArray msg)
        {
            int _type = msg.readInt();
            InterClientEvent.Call_NOTIFY_GUI_OPEN_PANEL(_type);
        } //end netNotifyGuiOpenPanel

        public void netResMapChat(ByteArray msg)
        {
            // Each chat handler here reads one string and forwards it unchanged. Only private chat
            // sends a dictionary, with the target name read before the text.
            string _msg = readString(msg);
            InterClientEvent.Call_RES_MAP_CHAT(_msg);
        } //end netResMapChat

        public void netResPrivateChat(ByteArray msg)
        {
            Dictionary<object, object> rpc = new Dictionary<object, object>();
            rpc.Add("targetname", readString(msg));
            rpc.Add("msg", readString(msg));
            InterClientEvent.Call_RES_PRIVATE_CHAT(rpc);
        } //end netResPrivateChat

        public void netResGroupChat(ByteArray msg)
        {
            string _msg = readString(msg);
            InterClientEvent.Call_RES_GROUP_CHAT(_msg);
        } //end netResGroupChat

        public void netResGuildChat(ByteArray msg)
        {
            string _msg = readString(msg);
            InterClientEvent.Call_RES_GUILD_CHAT(_msg);
        } //end netResGuildChat

        public void netResNormalChat(ByteArray msg)
        {
            string _msg = readString(msg);
            InterClientEvent.Call_RES_NORMAL_CHAT(_msg);
        } //end netResNormalChat

        public void netResUpgradeNoGold(ByteArray msg)
        {
            // The integer goes straight to listeners and is not stored.
            InterClientEvent.Call_RES_UPGRADE_NOGOLD(msg.readInt());
        } //end netResUpgradeNoGold

        public void netResWorldChat(ByteArray msg)
        {
            string _msg = readString(msg);
            InterClientEvent.Call_RES_WORLD_CHAT(_msg);
        } //end netResWorldChat

        public void netResHornChat(ByteArray msg)
        {
            string _msg = readString(msg);
            InterClientEvent.Call_RES_HORN_CHAT(_msg);
        } //end netResHornChat

        public void netNotifyProsperityChange(ByteArray msg)
        {
            // Both values are stored before the event, which carries null.
            mProsperity = msg.readInt();
            mProsperityNext = msg.readInt();
            InterClientEvent.Call_PROSPERITY_CHANGE(null);
        } //end netNotifyProsperityChange

        public void netResInfoItemExchange(ByteArray msg)
        {
            Dictionary<object, object> iie = new Dictionary<object, object>();
            iie.Add("pos", msg.readInt());
            iie.Add("type_id", msg.readInt());
            iie.Add("ret", msg.readInt());
            iie.Add("msg", readString(msg));
            // The unboxing casts match the types just added: int for ret, pos and type_id, and
            // string for msg. The stored copies keep the last result readable after the event has
            // passed.
            mInfoItemExchangeResult = (int)(iie["ret"]);
            mInfoItemExchangePos = (int)(iie["pos"]);
            mInfoItemExchangeMsg = (string)(iie["msg"]);
            mInfoItemExchangeTypeID = (int)(iie["type_id"]);
            InterClientEvent.Call_RES_INFO_ITEM_EXCHANGE(iie);
        } //end netResInfoItemExchange

        /// <summary>
        /// Reads the same first three fields as the info exchange response but no message string,
        /// and stores nothing.
        /// </summary>
        public void netResItemExchange(ByteArray msg)
        {
            Dictionary<object, object> iie = new Dictionary<object, object>();
            iie.Add("pos", msg.readInt());
            iie.Add("type_id", msg.readInt());
            iie.Add("ret", msg.readInt());
            InterClientEvent.Call_RES_ITEM_EXCHANGE(iie);
        } //end netResItemExchange

        public void netResGetChartInfo(ByteArray msg)
        {
            // Reads a header of type, page, row count and own rank, then that many rows. Each row
            // dictionary also repeats the header type and page under DDType and DDPage.
            int _type = msg.readInt();
            int _page = msg.readInt();
            int _pageCount = msg.readInt();
            int _myrank = msg.readInt();
            List<Dictionary<object, object>> charts = new List<Dictionary<object, object>>();
            for (int i = 0; i < _pageCount; i++)
            {
                Dictionary<object, object> chart = new Dictionary<object, object>();
                chart.Add("DDType", _type);
                chart.Add("DDPage", _page);
                // Row fields arrive as name, level, job, vip, reborn level, guild name and param.
                // A count of 0 or less yields an empty list.
                chart.Add("DDName", readString(msg));
                chart.Add("DDLevel", msg.readInt());
                chart.Add("DDJob", msg.readInt());
                chart.Add("DDVip", msg.readInt());
                chart.Add("DDRebornLevel", msg.readInt());
                chart.Add("DDGuildName", readString(msg));
                chart.Add("DDParam", msg.readInt());
                charts.Add(chart);
            }
            // Chart state changes only after every row has been read, and the event receives the
            // same list instance that is stored in mChartData.
            mChartType = _type;
            mChartPage = _page;
            mChartMyRank = _myrank;
            mChartData = charts;
            InterClientEvent.Call_CHART_INFO(charts);
        }//end netResGetChartInfo

    } //end interclient
} //end namespace
