using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Pointer fields are read as 32-bit ints (+72, then +76 … +100 four bytes apart), so this
	/// layout holds only in a 32-bit process.
	/// </summary>
	internal unsafe static int AddressBookClose(AddressBook* book)
	{
		AddressBookFreeBuffer(book, (void**)((nint)book + 48));
		AddressBookFreeBuffer(book, (void**)((nint)book + 44));
		if (*(int*)((nint)book + 72) != 0)
		{
			// All seven statements are finalized before sqlite3_close, which fails with
			// SQLITE_BUSY while any remain. Zeroing +72 makes a second close do nothing.
			sqlite3_finalize(*(sqlite3_stmt**)((nint)book + 76));
			sqlite3_finalize(*(sqlite3_stmt**)((nint)book + 80));
			sqlite3_finalize(*(sqlite3_stmt**)((nint)book + 84));
			sqlite3_finalize(*(sqlite3_stmt**)((nint)book + 88));
			sqlite3_finalize(*(sqlite3_stmt**)((nint)book + 92));
			sqlite3_finalize(*(sqlite3_stmt**)((nint)book + 96));
			sqlite3_finalize(*(sqlite3_stmt**)((nint)book + 100));
			sqlite3_close(*(sqlite3**)((nint)book + 72));
			*(int*)((nint)book + 72) = 0;
		}
		return 0;
	}

	internal unsafe static int AddressBookExecuteForUniqueId(AddressBook* book, sbyte* param_uniqueID)
	{
		// When the byte at +68 is zero, abw runs first. Its result is ignored here, unlike
		// AddressBookEnsureOpen, which returns it.
		if (*(sbyte*)((nint)book + 68) == 0)
		{
			abw(book);
		}
		sqlite3_stmt* statement = *(sqlite3_stmt**)((nint)book + 92);
		// Length -1 reads up to the NUL. Destructor -1 (SQLITE_TRANSIENT) makes SQLite copy the
		// text, so the caller may free uniqueID afterwards.
		sqlite3_bind_text(statement, 1, param_uniqueID, -1, -1);
		sqlite3_step(statement);
		// Both statements are reset so they can be stepped again on the next call.
		sqlite3_reset(statement);
		sqlite3_reset(*(sqlite3_stmt**)((nint)book + 96));
		return 0;
	}

	internal unsafe static int AddressBookGetGestComId(AddressBook* book, uint* oGestComId)
	{
		if (*(sbyte*)((nint)book + 68) == 0)
		{
			abw(book);
		}
		*oGestComId = 0;
		// The id is the first column of the statement at +80, read as unsigned.
		sqlite3_stmt* statement = *(sqlite3_stmt**)((nint)book + 80);
		sqlite3_step(statement);
		*oGestComId = (uint)sqlite3_column_int(statement, 0);
		sqlite3_reset(statement);
		return 0;
	}

	internal unsafe static int AddressBookReserved1(AddressBook* book)
	{
		return 0;
	}

	internal unsafe static int AddressBookEnsureOpen(AddressBook* book)
	{
		int result = 0;
		if (*(sbyte*)((nint)book + 68) == 0)
		{
			result = abw(book);
		}
		return result;
	}

	internal unsafe static int AddressBookReserved2(AddressBook* book)
	{
		return 0;
	}

	internal unsafe static int AddressBookGetVersion(AddressBook* book, short* oVersion)
	{
		*oVersion = *(short*)((nint)book + 60);
		return 0;
	}

	internal unsafe static int AddressBookGetFirstContact(AddressBook* book, MailStore.Contact** oContact)
	{
		if (*(sbyte*)((nint)book + 68) == 0)
		{
			abw(book);
		}
		*(int*)((nint)book + 64) = 0;
		// The cursor at +64 is shared with Next: First sets 0, and Next increments before reading,
		// giving 0, 1, 2…
		abq(book, 0u, oContact);
		return 0;
	}

	internal unsafe static int AddressBookGetNextContact(AddressBook* book, MailStore.Contact** oContact)
	{
		if (*(sbyte*)((nint)book + 68) == 0)
		{
			abw(book);
		}
		int* position = (int*)((nint)book + 64);
		(*position)++;
		abq(book, (uint)(*position), oContact);
		return 0;
	}

	internal unsafe static int AddressBookGetLastContact(AddressBook* book, MailStore.Contact** oContact)
	{
		if (*(sbyte*)((nint)book + 68) == 0)
		{
			abw(book);
		}
		uint* position = (uint*)((nint)book + 64);
		if (*(sbyte*)((nint)book + 68) == 0)
		{
			abw(book);
		}
		*position = 0;
		// The cursor is set from the statement at +80, so a following Next moves past the last
		// position.
		sqlite3_stmt* statement = *(sqlite3_stmt**)((nint)book + 80);
		sqlite3_step(statement);
		*position = (uint)sqlite3_column_int(statement, 0);
		sqlite3_reset(statement);
		abq(book, *position, oContact);
		return 0;
	}

	internal unsafe static int AddressBookReserved3(AddressBook* book)
	{
		return 0;
	}

	/// <summary>
	/// Frees and nulls the slot, so repeated calls on the same slot are harmless. The other
	/// *FreeBuffer methods follow the same rule.
	/// </summary>
	internal unsafe static int AddressBookFreeBuffer(AddressBook* book, void** toStore)
	{
		void* buffer = *toStore;
		if (buffer != null)
		{
			free(buffer);
			*toStore = null;
		}
		return 0;
	}

	internal unsafe static int AddressBookReserved4(AddressBook* book)
	{
		return 0;
	}

	/// <summary>
	/// Searches lowercased copies, then maps the hit back by offset, so the result points into
	/// first itself, or is null. The _strlwr_s size counts the NUL: "Abc" gives 4.
	/// </summary>
	internal unsafe static sbyte* AddressBookFindNoCase(AddressBook* book, sbyte* first, sbyte* last)
	{
		sbyte* lowerFirst = _strdup(first);
		sbyte* lowerLast = _strdup(last);
		int firstLength = 0;
		while (lowerFirst[firstLength] != 0)
		{
			firstLength++;
		}
		_strlwr_s(lowerFirst, (uint)(firstLength + 1));
		int lastLength = 0;
		while (lowerLast[lastLength] != 0)
		{
			lastLength++;
		}
		_strlwr_s(lowerLast, (uint)(lastLength + 1));
		sbyte* found = strstr(lowerFirst, lowerLast);
		sbyte* result = null;
		if (found != null)
		{
			result = first + (found - lowerFirst);
		}
		free(lowerFirst);
		free(lowerLast);
		return result;
	}

	/// <summary>
	/// Byte compare of lowercased copies, giving only -1, 0 or 1. sbyte is signed, so bytes from
	/// 0x80 up sort before ASCII.
	/// </summary>
	internal unsafe static int AddressBookCompareNoCase(AddressBook* book, sbyte* first, sbyte* last)
	{
		sbyte* lowerFirst = _strdup(first);
		sbyte* lowerLast = _strdup(last);
		int firstLength = 0;
		while (lowerFirst[firstLength] != 0)
		{
			firstLength++;
		}
		_strlwr_s(lowerFirst, (uint)(firstLength + 1));
		int lastLength = 0;
		while (lowerLast[lastLength] != 0)
		{
			lastLength++;
		}
		_strlwr_s(lowerLast, (uint)(lastLength + 1));
		int result = 0;
		int index = 0;
		while (true)
		{
			sbyte left = lowerFirst[index];
			sbyte right = lowerLast[index];
			if (left < right)
			{
				result = -1;
				break;
			}
			if (left > right)
			{
				result = 1;
				break;
			}
			if (left == 0)
			{
				break;
			}
			index++;
		}
		free(lowerFirst);
		free(lowerLast);
		return result;
	}

	internal unsafe static void SqlTraceCallback(void* p, sbyte* sql)
	{
	}

	internal unsafe static MailStore.Contact* ContactConstruct(MailStore.Contact* contact)
	{
		adb(contact);
		return contact;
	}

	internal unsafe static void ContactDestruct(MailStore.Contact* contact)
	{
		ContactClear(contact);
	}

	internal unsafe static int ContactClear(MailStore.Contact* contact)
	{
		// ContactDestruct relies on this to release the five buffers.
		ContactFreeBuffer(contact, (void**)((nint)contact + 1108));
		ContactFreeBuffer(contact, (void**)((nint)contact + 1112));
		ContactFreeBuffer(contact, (void**)((nint)contact + 1132));
		ContactFreeBuffer(contact, (void**)((nint)contact + 1136));
		ContactFreeBuffer(contact, (void**)((nint)contact + 1128));
		return 0;
	}

	internal unsafe static int ContactSetMutex(MailStore.Contact* contact, ApiMutex* param_apiMutex)
	{
		*(ApiMutex**)((nint)contact + 1164) = param_apiMutex;
		return 0;
	}

	/// <summary>
	/// Positions are ignored.
	/// </summary>
	internal unsafe static int ContactSetPositions(MailStore.Contact* contact, uint posDebut, uint posFin)
	{
		return 0;
	}

	internal unsafe static int ContactSetVersion(MailStore.Contact* contact, short param_version)
	{
		*(short*)((nint)contact + 1104) = param_version;
		return 0;
	}

	internal unsafe static int ContactGetVersion(MailStore.Contact* contact, short* oVersion)
	{
		*oVersion = *(short*)((nint)contact + 1104);
		return 0;
	}

	internal unsafe static int ContactGetStartPosition(MailStore.Contact* contact, int* oPosition)
	{
		// The stored value is returned as is, unless the byte at +1169 is zero and the version is
		// 3; then adl runs first.
		if ((*(sbyte*)((nint)contact + 1169) == 0) && (*(short*)((nint)contact + 1104) == 3))
		{
			adl(contact);
		}
		*oPosition = *(int*)((nint)contact + 1140);
		return 0;
	}

	internal unsafe static int ContactGetEndPosition(MailStore.Contact* contact, int* oPosition)
	{
		if ((*(sbyte*)((nint)contact + 1169) == 0) && (*(short*)((nint)contact + 1104) == 3))
		{
			adl(contact);
		}
		*oPosition = *(int*)((nint)contact + 1144);
		return 0;
	}

	internal unsafe static int ContactSetVerbosePrint(MailStore.Contact* contact, VerbosePrint* newObj)
	{
		*(VerbosePrint**)((nint)contact + 1172) = newObj;
		return 0;
	}

	internal unsafe static int ContactGetTocSizeCrypted(MailStore.Contact* contact, int* oTocSizeCrypted, short version)
	{
		// Only versions 1 and 2 write the output; any other leaves *oTocSizeCrypted unchanged, so
		// callers must preset it.
		switch (version)
		{
		case 1:
			*oTocSizeCrypted = 636;
			break;
		case 2:
			*oTocSizeCrypted = 863;
			break;
		}
		return 0;
	}

	/// <summary>
	/// The 32-bit field is zero-extended: a stored -1 reads as 4294967295.
	/// </summary>
	internal unsafe static int ContactGetFieldWidth0(MailStore.Contact* contact, long* oAiChampsLargeur0)
	{
		*oAiChampsLargeur0 = *(uint*)((nint)contact + 972);
		return 0;
	}

	internal unsafe static int ContactGetFieldWidth0(MailStore.Contact* contact, uint* oAiChampsLargeur0)
	{
		*oAiChampsLargeur0 = *(uint*)((nint)contact + 972);
		return 0;
	}

	/// <summary>
	/// Truncated to 32 bits: 4294967296 is stored as 0.
	/// </summary>
	internal unsafe static int ContactSetFieldWidth0(MailStore.Contact* contact, long AiChampsLargeur0)
	{
		*(int*)((nint)contact + 972) = (int)AiChampsLargeur0;
		return 0;
	}

	internal unsafe static int ContactFreeBuffer(MailStore.Contact* contact, void** toStore)
	{
		void* buffer = *toStore;
		if (buffer != null)
		{
			free(buffer);
			*toStore = null;
		}
		return 0;
	}

	internal unsafe static int ContactReserved(MailStore.Contact* contact)
	{
		return 0;
	}

	internal unsafe static sbyte* ContactFindNoCase(MailStore.Contact* contact, sbyte* first, sbyte* last)
	{
		sbyte* lowerFirst = _strdup(first);
		sbyte* lowerLast = _strdup(last);
		int firstLength = 0;
		while (lowerFirst[firstLength] != 0)
		{
			firstLength++;
		}
		_strlwr_s(lowerFirst, (uint)(firstLength + 1));
		int lastLength = 0;
		while (lowerLast[lastLength] != 0)
		{
			lastLength++;
		}
		_strlwr_s(lowerLast, (uint)(lastLength + 1));
		sbyte* found = strstr(lowerFirst, lowerLast);
		sbyte* result = null;
		if (found != null)
		{
			result = first + (found - lowerFirst);
		}
		free(lowerFirst);
		free(lowerLast);
		return result;
	}

	/// <summary>
	/// Full bit reversal. The last test reads bit 1 after six shifts, which is original bit 7.
	/// Example: 0x01 → 0x80, 0x03 → 0xC0, 0x80 → 0x01.
	/// </summary>
	internal static byte ReflectByte(byte Xin)
	{
		byte result = 0;
		if ((Xin & 1) != 0)
		{
			result = 128;
		}
		Xin >>= 1;
		if ((Xin & 1) != 0)
		{
			result |= 0x40;
		}
		Xin >>= 1;
		if ((Xin & 1) != 0)
		{
			result |= 0x20;
		}
		Xin >>= 1;
		if ((Xin & 1) != 0)
		{
			result |= 0x10;
		}
		Xin >>= 1;
		if ((Xin & 1) != 0)
		{
			result |= 8;
		}
		Xin >>= 1;
		if ((Xin & 1) != 0)
		{
			result |= 4;
		}
		Xin >>= 1;
		if ((Xin & 1) != 0)
		{
			result |= 2;
		}
		if ((Xin & 2) != 0)
		{
			result |= 1;
		}
		return result;
	}

	internal unsafe static int EmailSetVerbosePrint(Email* email, VerbosePrint* newObj)
	{
		*(VerbosePrint**)((nint)email + 52) = newObj;
		return 0;
	}

	internal unsafe static int EmailSetSize(Email* email, int size)
	{
		*(int*)((nint)email + 96) = size;
		return 0;
	}

	internal unsafe static int EmailGetSize(Email* email, int* size)
	{
		*size = *(int*)((nint)email + 96);
		return 0;
	}

	internal unsafe static int EmailFreeBuffer(Email* email, void** toStore)
	{
		void* buffer = *toStore;
		if (buffer != null)
		{
			free(buffer);
			*toStore = null;
		}
		return 0;
	}

	internal unsafe static int EmailSetGestComHandle(Email* email, long hGestCom)
	{
		*(int*)((nint)email + 72) = (int)hGestCom;
		return 0;
	}

	internal unsafe static int EmailSetSignatureVerified(Email* email, bool signatureVerified)
	{
		*(bool*)((nint)email + 7326) = signatureVerified;
		return 0;
	}

	/// <summary>
	/// Like SetTocSize and SetTocVersion, this also sets the byte at +7326 written by
	/// SetSignatureVerified.
	/// </summary>
	internal unsafe static int EmailSetAuthenticity(Email* email, short paramAuthenticity)
	{
		*(short*)((nint)email + 124) = paramAuthenticity;
		*(sbyte*)((nint)email + 7326) = 1;
		return 0;
	}

	internal unsafe static int EmailGetVersion(Email* email, short* oVersion)
	{
		*oVersion = *(short*)((nint)email + 80);
		return 0;
	}

	internal unsafe static int EmailSetVersion(Email* email, short param_version)
	{
		*(short*)((nint)email + 80) = param_version;
		return 0;
	}

	internal unsafe static int EmailSetTocSize(Email* email, int param_sizeToc)
	{
		*(int*)((nint)email + 84) = param_sizeToc;
		*(sbyte*)((nint)email + 7326) = 1;
		return 0;
	}

	internal unsafe static int EmailSetTocVersion(Email* email, int param_tocVersion)
	{
		*(int*)((nint)email + 88) = param_tocVersion;
		*(sbyte*)((nint)email + 7326) = 1;
		return 0;
	}

	/// <summary>
	/// Part cursor at +76. Next still returns 0 past the end; the null written to paramPartIndex
	/// marks the end.
	/// </summary>
	internal unsafe static int EmailGetFirstPartIndex(Email* email, sbyte** paramPartIndex)
	{
		*(int*)((nint)email + 76) = 0;
		return EmailGetPartIndexAt(email, 0, paramPartIndex);
	}

	internal unsafe static int EmailGetNextPartIndex(Email* email, sbyte** paramPartIndex)
	{
		int* position = (int*)((nint)email + 76);
		(*position)++;
		EmailGetPartIndexAt(email, *position, paramPartIndex);
		return 0;
	}

	internal unsafe static int EmailGetLastPartIndex(Email* email, sbyte** paramPartIndex)
	{
		// With no parts the offset is -1, which GetPartIndexAt rejects, so the output becomes
		// null.
		int paramOffset = (int)arx((std.vector_char_ptr*)((nint)email + 7364)) - 1;
		*(int*)((nint)email + 76) = paramOffset;
		EmailGetPartIndexAt(email, paramOffset, paramPartIndex);
		return 0;
	}

	internal unsafe static int EmailGetPartCount(Email* email, int* count)
	{
		// No data at +28 gives -1 with *count untouched. When the byte at +7329 is 1, ahq runs
		// first with the data and the size at +96.
		uint data = (uint)(*(int*)((nint)email + 28));
		if (data == 0)
		{
			return -1;
		}
		if (*(sbyte*)((nint)email + 7329) == 1)
		{
			ahq(email, data, *(int*)((nint)email + 96));
		}
		*count = (int)arx((std.vector_char_ptr*)((nint)email + 7364));
		return 0;
	}

	internal unsafe static int EmailGetPartIndexAt(Email* email, int paramOffset, sbyte** paramPartIndex)
	{
		std.vector_char_ptr* parts = (std.vector_char_ptr*)((nint)email + 7364);
		uint data = (uint)(*(int*)((nint)email + 28));
		if (data == 0)
		{
			return -1;
		}
		if (*(sbyte*)((nint)email + 7329) == 1)
		{
			ahq(email, data, *(int*)((nint)email + 96));
		}
		// The unsigned compare also rejects negative offsets: -1 becomes 4294967295. Out of range
		// gives -112 and null.
		if ((uint)paramOffset >= arx(parts))
		{
			*paramPartIndex = null;
			return -112;
		}
		sbyte** entry = ary(parts, (uint)paramOffset);
		*paramPartIndex = *entry;
		return 0;
	}

	internal unsafe static int EmailGetGestComHandle(Email* email, uint* oHGestCom)
	{
		*oHGestCom = *(uint*)((nint)email + 72);
		return 0;
	}

	internal unsafe static int EmailGetAuthenticity(Email* email, short* oParamAuthenticity)
	{
		*oParamAuthenticity = *(short*)((nint)email + 124);
		return 0;
	}

	internal unsafe static int EmailGetTocSize(Email* email)
	{
		// Returns the value itself, not an error code.
		return *(int*)((nint)email + 84);
	}

	internal unsafe static int EmailGetTocVersion(Email* email)
	{
		return *(int*)((nint)email + 88);
	}

	internal unsafe static int EmailGetTocSizeForVersion(Email* email, int param_tocVersion)
	{
		int result = 0;
		// Only versions 1, 2 and 3 have a size; any other gives 0. The default placed before case
		// 3 does not change matching.
		switch (param_tocVersion)
		{
		case 1:
			result = 2315;
			break;
		case 2:
			result = 2330;
			break;
		default:
			result = 0;
			break;
		case 3:
			result = 2357;
			break;
		}
		return result;
	}

	internal unsafe static int EmailSetCryptUtils(Email* email, EmailCryptUtils* newObj)
	{
		*(EmailCryptUtils**)((nint)email + 56) = newObj;
		// When the email already has data, aht runs again with the new object.
		if (*(int*)((nint)email + 28) != 0)
		{
			aht(email);
		}
		return 0;
	}

	internal unsafe static int EmailGetDataSize(Email* email, int* oDataSize)
	{
		if (*(int*)((nint)email + 28) == 0)
		{
			return -1;
		}
		*oDataSize = *(int*)((nint)email + 96);
		return 0;
	}

	internal unsafe static int EmailReserved(Email* email)
	{
		return 0;
	}

	internal unsafe static int EmailGetOffset(Email* email, int* offsetEmail)
	{
		uint data = (uint)(*(int*)((nint)email + 28));
		if (data == 0)
		{
			return -1;
		}
		if (*(sbyte*)((nint)email + 7329) == 1)
		{
			ahq(email, data, *(int*)((nint)email + 96));
		}
		*offsetEmail = *(int*)((nint)email + 112);
		return 0;
	}

	internal unsafe static int EmailGetTextLength(Email* email, int* len)
	{
		// Counts up to the NUL and adds 1 for it: "abc" gives 4.
		sbyte* text = (sbyte*)((nint)email + 2692);
		if (text == null)
		{
			*len = 0;
			return 0;
		}
		int length = 0;
		while (text[length] != 0)
		{
			length++;
		}
		*len = length + 1;
		return 0;
	}

	internal unsafe static int EmailSetEncryptedMessageSize(Email* email, int paramTailleApresChiffrementMessage)
	{
		*(int*)((nint)email + 92) = paramTailleApresChiffrementMessage;
		return 0;
	}

	internal unsafe static int EmailGetEncryptedMessageSize(Email* email, int* paramTailleApresChiffrementMessage)
	{
		*paramTailleApresChiffrementMessage = *(int*)((nint)email + 92);
		return 0;
	}

	internal unsafe static int EmailGetPlainMessageSize(Email* email, int* paramTailleMessageEnClair)
	{
		*paramTailleMessageEnClair = *(int*)((nint)email + 100);
		return 0;
	}

	internal unsafe static int EmailSetStoredMessageSize(Email* email, int paramTailleMessageEnClair)
	{
		*(int*)((nint)email + 116) = paramTailleMessageEnClair;
		return 0;
	}

	internal unsafe static int EmailGetStoredMessageSize(Email* email, int* paramTailleMessageEnClair)
	{
		*paramTailleMessageEnClair = *(int*)((nint)email + 116);
		return 0;
	}

	internal unsafe static int EmailGetAddressEntryId(Email* email, int* oIAddressEntryId)
	{
		*oIAddressEntryId = *(int*)((nint)email + 128);
		return 0;
	}

	internal unsafe static int EmailSetResult(Email* email, short paramResultat)
	{
		*(short*)((nint)email + 82) = paramResultat;
		return 0;
	}

	internal unsafe static int EmailGetResult(Email* email, short* oSResultat)
	{
		*oSResultat = *(short*)((nint)email + 82);
		return 0;
	}

	internal unsafe static sbyte* EmailFindNoCase(Email* email, sbyte* first, sbyte* last)
	{
		sbyte* lowerFirst = _strdup(first);
		sbyte* lowerLast = _strdup(last);
		int firstLength = 0;
		while (lowerFirst[firstLength] != 0)
		{
			firstLength++;
		}
		_strlwr_s(lowerFirst, (uint)(firstLength + 1));
		int lastLength = 0;
		while (lowerLast[lastLength] != 0)
		{
			lastLength++;
		}
		_strlwr_s(lowerLast, (uint)(lastLength + 1));
		sbyte* found = strstr(lowerFirst, lowerLast);
		sbyte* result = null;
		if (found != null)
		{
			result = first + (found - lowerFirst);
		}
		free(lowerFirst);
		free(lowerLast);
		return result;
	}

	internal unsafe static int EmailCompareNoCase(Email* email, sbyte* first, sbyte* last, int count)
	{
		return _strnicmp(first, last, (uint)count);
	}

	internal unsafe static int EmailCompareNoCase(Email* email, sbyte* first, sbyte* last)
	{
		return _stricmp(first, last);
	}

	internal unsafe static void EmailBuildCrcTable(Email* email)
	{
		// Reflected CRC-32 table, polynomial 0xEDB88320: 256 entries of 4 bytes (1024 bytes) from
		// +7396. Example: entry 128 is 0xEDB88320.
		uint* table = (uint*)((nint)email + 7396);
		for (uint index = 0; index < 256; index++)
		{
			uint crc = index;
			for (int bit = 0; bit < 8; bit++)
			{
				crc = ((crc & 1) == 0) ? (crc >> 1) : ((crc >> 1) ^ 0xEDB88320u);
			}
			table[index] = crc;
		}
	}

	internal unsafe static int CryptUtilsSetAddressBook(MailStore.EmailCryptUtilsWindows* utils, AddressBook* newObj)
	{
		*(AddressBook**)((nint)utils + 20) = newObj;
		return 0;
	}

	internal unsafe static int CryptUtilsSetVerbosePrint(MailStore.EmailCryptUtilsWindows* utils, VerbosePrint* newObj)
	{
		*(VerbosePrint**)((nint)utils + 4) = newObj;
		return 0;
	}

	internal unsafe static int CryptUtilsSetEmail(MailStore.EmailCryptUtilsWindows* utils, Email* newObj)
	{
		*(Email**)((nint)utils + 16) = newObj;
		*(sbyte*)((nint)utils + 52) = 0;
		return 0;
	}

	internal unsafe static int CryptUtilsHasCps(MailStore.EmailCryptUtilsWindows* utils, bool* isCPS)
	{
		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		akz(utils, ref arrayList);
		// True as soon as akz returns at least one element.
		if (arrayList.Count >= 1)
		{
			*(sbyte*)isCPS = 1;
		}
		else
		{
			*(sbyte*)isCPS = 0;
		}
		return 0;
	}

	internal unsafe static int CryptUtilsCheckCps(MailStore.EmailCryptUtilsWindows* utils, bool* isCPS)
	{
		// +12 holds a GCHandle stored as a 32-bit int. With a null target, isCPS is left unwritten
		// and 0 is returned.
		IntPtr intPtr = new IntPtr(*(int*)((nint)utils + 12));
		GCHandle handle = (GCHandle)intPtr;
		if (handle.Target == null)
		{
			return 0;
		}
		// A non-zero checkIfCPS means no CPS; the answer is also kept at +53.
		if (((ApiSignaturePC.ApiSignaturePCWrapper)handle.Target).checkIfCPS() != 0)
		{
			*(sbyte*)isCPS = 0;
			*(sbyte*)((nint)utils + 53) = 0;
		}
		else
		{
			*(sbyte*)isCPS = 1;
			*(sbyte*)((nint)utils + 53) = 1;
		}
		return 0;
	}

	internal unsafe static int CryptUtilsIsPkcs11Open(MailStore.EmailCryptUtilsWindows* utils, bool* isOpen)
	{
		CWrapper_pkcs11* pkcs11 = *(CWrapper_pkcs11**)((nint)utils + 8);
		if (pkcs11 == null)
		{
			*(sbyte*)isOpen = 0;
		}
		else
		{
			*isOpen = atl(pkcs11);
		}
		return 0;
	}

	internal unsafe static int CryptUtilsSetPkcs11(MailStore.EmailCryptUtilsWindows* utils, CWrapper_pkcs11* param_pkcs11)
	{
		*(CWrapper_pkcs11**)((nint)utils + 8) = param_pkcs11;
		return 0;
	}

	internal unsafe static int CryptUtilsClearPkcs11(MailStore.EmailCryptUtilsWindows* utils)
	{
		*(int*)((nint)utils + 8) = 0;
		return 0;
	}

	internal unsafe static int CryptUtilsReserved(MailStore.EmailCryptUtilsWindows* utils)
	{
		return 0;
	}

	internal unsafe static int CryptUtilsFreeBuffer(MailStore.EmailCryptUtilsWindows* utils, void** toStore)
	{
		void* buffer = *toStore;
		if (buffer != null)
		{
			free(buffer);
			*toStore = null;
		}
		return 0;
	}

	internal unsafe static int CryptUtilsSetPrivateKeyPassword(MailStore.EmailCryptUtilsWindows* utils, string param_privateKeyPasswd)
	{
		// null gives -1 and fewer than 4 characters -2; otherwise akt's result.
		if (param_privateKeyPasswd == null)
		{
			return -1;
		}
		if (param_privateKeyPasswd.Length < 4)
		{
			return -2;
		}
		IntPtr intPtr = Marshal.StringToHGlobalAnsi(param_privateKeyPasswd);
		int result = akt(utils, (sbyte*)intPtr.ToPointer());
		// The ANSI copy is freed right after the call, so the native side must not keep that
		// pointer.
		Marshal.FreeHGlobal(intPtr);
		return result;
	}

	internal unsafe static int CryptUtilsSetApicryptFolder(MailStore.EmailCryptUtilsWindows* utils, string param_apicryptFolder)
	{
		IntPtr intPtr = Marshal.StringToHGlobalAnsi(param_apicryptFolder);
		aku(utils, (sbyte*)intPtr.ToPointer());
		Marshal.FreeHGlobal(intPtr);
		return 0;
	}

	internal unsafe static int CryptUtilsSetApicryptUserKey(MailStore.EmailCryptUtilsWindows* utils, string param_apicryptUserKey)
	{
		IntPtr intPtr = Marshal.StringToHGlobalAnsi(param_apicryptUserKey);
		akv(utils, (sbyte*)intPtr.ToPointer());
		Marshal.FreeHGlobal(intPtr);
		return 0;
	}

	internal unsafe static int CryptUtilsSetApiSignature(MailStore.EmailCryptUtilsWindows* utils, ApiSignaturePC.ApiSignaturePCWrapper param_objApiSign)
	{
		IntPtr intPtr = new IntPtr(*(int*)((nint)utils + 12));
		GCHandle handle = (GCHandle)intPtr;
		// Replaces the target of the handle already stored at +12; that handle must have been
		// allocated beforehand.
		handle.Target = param_objApiSign;
		return 0;
	}

	internal unsafe static int CryptUtilsSetBase(MailStore.EmailCryptUtilsWindows* utils, string _base)
	{
		IntPtr intPtr = Marshal.StringToHGlobalAnsi(_base);
		int result = akx(utils, (sbyte*)intPtr.ToPointer());
		Marshal.FreeHGlobal(intPtr);
		return result;
	}

	internal unsafe static sbyte* CryptUtilsFindNoCase(MailStore.EmailCryptUtilsWindows* utils, sbyte* first, sbyte* last)
	{
		sbyte* lowerFirst = _strdup(first);
		sbyte* lowerLast = _strdup(last);
		int firstLength = 0;
		while (lowerFirst[firstLength] != 0)
		{
			firstLength++;
		}
		_strlwr_s(lowerFirst, (uint)(firstLength + 1));
		int lastLength = 0;
		while (lowerLast[lastLength] != 0)
		{
			lastLength++;
		}
		_strlwr_s(lowerLast, (uint)(lastLength + 1));
		sbyte* found = strstr(lowerFirst, lowerLast);
		sbyte* result = null;
		if (found != null)
		{
			result = first + (found - lowerFirst);
		}
		free(lowerFirst);
		free(lowerLast);
		return result;
	}

	internal unsafe static int CryptUtilsSetVersionExe(MailStore.EmailCryptUtilsWindows* utils, string versionEXE)
	{
		// null becomes "", so the native side always receives a string.
		if (versionEXE == null)
		{
			versionEXE = "";
		}
		IntPtr intPtr = Marshal.StringToHGlobalAnsi(versionEXE);
		int result = ala(utils, (sbyte*)intPtr.ToPointer());
		Marshal.FreeHGlobal(intPtr);
		return result;
	}

	internal unsafe static int CryptUtilsSetAuthority(MailStore.EmailCryptUtilsWindows* utils, string authority)
	{
		if (authority == null)
		{
			authority = "";
		}
		IntPtr intPtr = Marshal.StringToHGlobalAnsi(authority);
		int result = alb(utils, (sbyte*)intPtr.ToPointer());
		Marshal.FreeHGlobal(intPtr);
		return result;
	}

	internal unsafe static void xProfile(void* pArg, sbyte* pQuery, ulong pTimeTaken)
	{
		object[] array = new object[4]
		{
			DateTime.Now.ToLongTimeString(),
			null,
			null,
			null
		};
		DateTime now = DateTime.Now;
		array[1] = now.Millisecond.ToString();
		array[2] = new string(pQuery);
		// The query time is truncated to int.
		array[3] = (int)pTimeTaken;
		Debug.WriteLine(string.Format("{0}:{1} -> Xprofile :  {2}:{3} ", array));
	}

	internal unsafe static void xTrace(void* dummy, sbyte* debug)
	{
		DateTime now = DateTime.Now;
		int millisecond = now.Millisecond;
		now = DateTime.Now;
		Debug.WriteLine(string.Format("{0}:{1} -> xTrace :  {2} ", now.ToLongTimeString(), millisecond.ToString(), new string(debug)));
	}

	internal unsafe static MailGest* MailGestConstruct(MailGest* gest)
	{
		*(sbyte*)((nint)gest + 564) = 0;
		alk(gest);
		return gest;
	}

	internal unsafe static void MailGestDestruct(MailGest* gest)
	{
		MailGestClose(gest);
	}

	internal unsafe static int MailGestSetCryptUtils(MailGest* gest, EmailCryptUtils* newObj)
	{
		*(EmailCryptUtils**)((nint)gest + 604) = newObj;
		return 0;
	}

	internal unsafe static int MailGestClose(MailGest* gest)
	{
		// Frees the key buffer (+3044) and zeroes its length (+3048), so a later ChangeKey uses no
		// key left from before.
		MailGestFreeBuffer(gest, (void**)((nint)gest + 3044));
		MailGestFreeBuffer(gest, (void**)((nint)gest + 568));
		MailGestFreeBuffer(gest, (void**)((nint)gest + 3056));
		MailGestFreeBuffer(gest, (void**)((nint)gest + 3060));
		*(int*)((nint)gest + 3048) = 0;
		*(sbyte*)((nint)gest + 564) = 0;
		if (*(int*)((nint)gest + 616) != 0)
		{
			int[] statementOffsets = { 620, 624, 628, 632, 636, 640, 648, 652, 656, 644, 660, 664, 668, 672, 676, 680, 684, 688 };
			foreach (int offset in statementOffsets)
			{
				// All 18 statements are finalized before sqlite3_close (see AddressBookClose);
				// their slots are then zeroed so a second close does not finalize them again.
				sqlite3_finalize(*(sqlite3_stmt**)((nint)gest + offset));
			}
			foreach (int offset in statementOffsets)
			{
				*(int*)((nint)gest + offset) = 0;
			}
			sqlite3_close(*(sqlite3**)((nint)gest + 616));
			*(int*)((nint)gest + 616) = 0;
		}
		return 0;
	}

	internal unsafe static int MailGestSetMutexes(MailGest* gest, ApiMutex* param_mutex_global, ApiMutex* param_mutex_local)
	{
		// A null argument keeps the current mutex, so one can be set without the other.
		if (param_mutex_global != null)
		{
			*(ApiMutex**)((nint)gest + 12) = param_mutex_global;
		}
		if (param_mutex_local != null)
		{
			*(ApiMutex**)((nint)gest + 16) = param_mutex_local;
		}
		return 0;
	}

	internal unsafe static int MailGestSetEventObject(MailGest* gest, MailGestEventObj* newObj)
	{
		// null is ignored and keeps the current object.
		if (newObj != null)
		{
			*(MailGestEventObj**)((nint)gest + 600) = newObj;
		}
		return 0;
	}

	internal unsafe static int MailGestSetRadicalPath(MailGest* gest, sbyte* param_sRadicalPath)
	{
		int length = 0;
		while (param_sRadicalPath[length] != 0)
		{
			length++;
		}
		// An empty path keeps the previous one; otherwise it is copied to +44 including its NUL.
		if (length > 0)
		{
			sbyte* destination = (sbyte*)((nint)gest + 44);
			*destination = 0;
			int index = 0;
			sbyte character;
			do
			{
				character = param_sRadicalPath[index];
				destination[index] = character;
				index++;
			}
			while (character != 0);
		}
		return 0;
	}

	internal unsafe static int MailGestGetMutexPathSize(MailGest* gest, int* iMutexPathSize)
	{
		sbyte* path = (sbyte*)((nint)gest + 44);
		if (path == null)
		{
			*iMutexPathSize = 0;
		}
		// The size includes the NUL: "ab" gives 3.
		int length = 0;
		while (path[length] != 0)
		{
			length++;
		}
		*iMutexPathSize = length + 1;
		return 0;
	}

	internal unsafe static int MailGestGetCompletePathSize(MailGest* gest, int* iCompletePathSize)
	{
		sbyte* path = (sbyte*)((nint)gest + 304);
		if (path == null)
		{
			*iCompletePathSize = 0;
		}
		int length = 0;
		while (path[length] != 0)
		{
			length++;
		}
		*iCompletePathSize = length + 1;
		return 0;
	}

	internal unsafe static int MailGestRelease(MailGest* gest)
	{
		// Only clears the flag at +8.
		if (*(sbyte*)((nint)gest + 8) == 1)
		{
			*(sbyte*)((nint)gest + 8) = 0;
		}
		return 0;
	}

	internal unsafe static int MailGestSetState(MailGest* gest)
	{
		return 0;
	}

	internal unsafe static int MailGestSetState(MailGest* gest, bool param_state)
	{
		return 0;
	}

	internal unsafe static int MailGestSelectEmail(MailGest* gest, int mailIndex)
	{
		// amb runs first when the flag at +24 is zero, and its error is returned.
		if (*(sbyte*)((nint)gest + 24) == 0)
		{
			int result = amb(gest);
			if (result != 0)
			{
				return result;
			}
		}
		// The test is strict, so a mailIndex equal to the value at +32 is accepted.
		if (mailIndex > *(int*)((nint)gest + 32))
		{
			return -10;
		}
		amm(gest, mailIndex, 1);
		return 0;
	}

	internal unsafe static Email* MailGestGetFirstEmail(MailGest* gest)
	{
		*(int*)((nint)gest + 28) = 0;
		return amm(gest, 0, 1);
	}

	internal unsafe static Email* MailGestGetNextEmail(MailGest* gest)
	{
		int* position = (int*)((nint)gest + 28);
		(*position)++;
		return amm(gest, *position, 1);
	}

	internal unsafe static int MailGestAddEmail(MailGest* gest, Email* message, sbyte* uniqueID)
	{
		return ami(gest, message, uniqueID, false);
	}

	internal unsafe static Email* MailGestGetEmail(MailGest* gest, int paramOffsetEmail)
	{
		return amj(gest, paramOffsetEmail, 1);
	}

	internal unsafe static Email* MailGestLoadEmail(MailGest* gest, int paramOffsetEmail)
	{
		return amm(gest, paramOffsetEmail, 1);
	}

	internal unsafe static int MailGestReserved1(MailGest* gest)
	{
		return 0;
	}

	internal unsafe static int MailGestReserved2(MailGest* gest)
	{
		return 0;
	}

	internal unsafe static int MailGestReserved3(MailGest* gest)
	{
		return 0;
	}

	internal unsafe static int MailGestFreeBuffer(MailGest* gest, void** toStore)
	{
		void* buffer = *toStore;
		if (buffer != null)
		{
			free(buffer);
			*toStore = null;
		}
		return 0;
	}

	internal unsafe static int MailGestGetSortOrder(MailGest* gest, short* sortOrder)
	{
		*sortOrder = *(short*)((nint)gest + 612);
		return 0;
	}

	internal unsafe static sbyte* MailGestFindNoCase(MailGest* gest, sbyte* first, sbyte* last)
	{
		sbyte* lowerFirst = _strdup(first);
		sbyte* lowerLast = _strdup(last);
		int firstLength = 0;
		while (lowerFirst[firstLength] != 0)
		{
			firstLength++;
		}
		_strlwr_s(lowerFirst, (uint)(firstLength + 1));
		int lastLength = 0;
		while (lowerLast[lastLength] != 0)
		{
			lastLength++;
		}
		_strlwr_s(lowerLast, (uint)(lastLength + 1));
		sbyte* found = strstr(lowerFirst, lowerLast);
		sbyte* result = null;
		if (found != null)
		{
			result = first + (found - lowerFirst);
		}
		free(lowerFirst);
		free(lowerLast);
		return result;
	}

	internal unsafe static int MailGestCompareNoCase(MailGest* gest, sbyte* first, sbyte* last, int count)
	{
		return _strnicmp(first, last, (uint)count);
	}

	internal unsafe static int MailGestCompareNoCase(MailGest* gest, sbyte* first, sbyte* last)
	{
		return _stricmp(first, last);
	}

	internal unsafe static int MailGestGetSqlKey(MailGest* gest, int* sqlkey)
	{
		*sqlkey = *(int*)((nint)gest + 4);
		return 0;
	}

	internal unsafe static int MailGestChangeKey(MailGest* gest, sbyte* param_key, int len)
	{
		// sqlite3_rekey runs only when anl returns 0, using the key buffer at +3044 and the length
		// at +3048. A rekey failure gives -13; a non-zero anl returns 0 without rekeying.
		if ((anl(gest, param_key, len) == 0) && (sqlite3_rekey(*(sqlite3**)((nint)gest + 616), *(void**)((nint)gest + 3044), *(int*)((nint)gest + 3048)) != 0))
		{
			return -13;
		}
		return 0;
	}

	internal unsafe static int MailPartSetVerbosePrint(MailPart* part, VerbosePrint* newObj)
	{
		*(VerbosePrint**)((nint)part + 68) = newObj;
		return 0;
	}

	internal unsafe static int MailPartClear(MailPart* part)
	{
		// Each line buffer is freed before the vector is emptied.
		std.vector_char_ptr* lines = (std.vector_char_ptr*)((nint)part + 72);
		for (uint index = 0u; index < arx(lines); index++)
		{
			MailPartFreeBuffer(part, (void**)arz(lines, index));
		}
		if (arx(lines) > 0)
		{
			asb(lines);
		}
		MailPartFreeBuffer(part, (void**)part);
		*(int*)((nint)part + 4) = 0;
		MailPartFreeBuffer(part, (void**)((nint)part + 8));
		MailPartFreeBuffer(part, (void**)((nint)part + 16));
		MailPartFreeBuffer(part, (void**)((nint)part + 32));
		MailPartFreeBuffer(part, (void**)((nint)part + 24));
		MailPartFreeBuffer(part, (void**)((nint)part + 44));
		MailPartFreeBuffer(part, (void**)((nint)part + 48));
		MailPartFreeBuffer(part, (void**)((nint)part + 52));
		MailPartFreeBuffer(part, (void**)((nint)part + 40));
		MailPartFreeBuffer(part, (void**)((nint)part + 36));
		MailPartFreeBuffer(part, (void**)((nint)part + 56));
		MailPartFreeBuffer(part, (void**)((nint)part + 48));
		// The fields at +0, +8 and +16 are replaced by fresh empty strings, so they are never null
		// after a clear.
		sbyte* first = (sbyte*)malloc(1u);
		*(sbyte**)part = first;
		*first = 0;
		sbyte* second = (sbyte*)malloc(1u);
		*(sbyte**)((nint)part + 8) = second;
		*second = 0;
		sbyte* third = (sbyte*)malloc(1u);
		*(sbyte**)((nint)part + 16) = third;
		*third = 0;
		ant(part);
		return 0;
	}

	internal unsafe static int MailPartGetType(MailPart* part, int* paramIPartType)
	{
		*paramIPartType = *(int*)((nint)part + 4);
		return 0;
	}

	internal unsafe static int MailPartGetOptions(MailPart* part, int* paramIoptions)
	{
		*paramIoptions = *(int*)((nint)part + 20);
		return 0;
	}

	internal unsafe static int MailPartFreeBuffer(MailPart* part, void** toStore)
	{
		void* buffer = *toStore;
		if (buffer != null)
		{
			free(buffer);
			*toStore = null;
		}
		return 0;
	}

	internal unsafe static int MailPartFreeData(MailPart* part, void** toStore)
	{
		void* buffer = *toStore;
		if (buffer != null)
		{
			free(buffer);
			*toStore = null;
		}
		return 0;
	}

	internal unsafe static int MailPartIsContentParsed(MailPart* part, bool* paramIsContentParsed)
	{
		*(sbyte*)paramIsContentParsed = *(sbyte*)((nint)part + 140);
		return 0;
	}

	internal unsafe static int MailPartGetChild(MailPart* part, int iPartPosition, MailPart** param_pChildPart)
	{
		// Children are read only when the byte at +140 is 1; otherwise the output is null.
		if (*(sbyte*)((nint)part + 140) == 1)
		{
			MailPart** child = asi((std.vector_MailPart_ptr*)((nint)part + 144), (uint)iPartPosition);
			*param_pChildPart = *child;
		}
		else
		{
			*param_pChildPart = null;
		}
		return 0;
	}

	internal unsafe static int MailPartGetChildCount(MailPart* part, int* paramIChildCount)
	{
		*paramIChildCount = (int)ash((std.vector_MailPart_ptr*)((nint)part + 144));
		return 0;
	}

	internal unsafe static int MailPartGetRawChildCount(MailPart* part, int* paramIRawChildCount)
	{
		*paramIRawChildCount = (int)ash((std.vector_MailPart_ptr*)((nint)part + 108));
		return 0;
	}

	internal unsafe static int MailPartIsRawChildParsed(MailPart* part, bool* paramIsRawChildParsed)
	{
		*(sbyte*)paramIsRawChildParsed = *(sbyte*)((nint)part + 104);
		return 0;
	}

	internal unsafe static int MailPartClearRawChildren(MailPart* part)
	{
		asm((std.vector_MailPart_ptr*)((nint)part + 108));
		*(sbyte*)((nint)part + 104) = 0;
		return 0;
	}

	internal unsafe static int MailPartGetRawChild(MailPart* part, int iRawPartPosition, MailPart** param_pRawChildPart)
	{
		if (*(sbyte*)((nint)part + 104) == 1)
		{
			MailPart** child = asi((std.vector_MailPart_ptr*)((nint)part + 108), (uint)iRawPartPosition);
			*param_pRawChildPart = *child;
		}
		else
		{
			*param_pRawChildPart = null;
		}
		return 0;
	}

	internal unsafe static int MailPartGetLineCount(MailPart* part, int* oLineCount)
	{
		// When the byte at +29 is 1, apf runs first to rebuild the lines.
		if (*(sbyte*)((nint)part + 29) == 1)
		{
			apf(part, *(int*)part, *(int*)((nint)part + 4));
		}
		*oLineCount = (int)arx((std.vector_char_ptr*)((nint)part + 72));
		return 0;
	}

	internal unsafe static sbyte* MailPartFindNoCase(MailPart* part, sbyte* originalString, sbyte* substring)
	{
		// Same offset mapping as the other FindNoCase methods; _strlwr lowercases the copies in
		// place.
		sbyte* lowerOriginal = _strlwr(_strdup(originalString));
		sbyte* lowerSubstring = _strlwr(_strdup(substring));
		sbyte* found = strstr(lowerOriginal, lowerSubstring);
		sbyte* result = (found == null) ? null : (originalString + (found - lowerOriginal));
		free(lowerOriginal);
		free(lowerSubstring);
		return result;
	}

	internal unsafe static int MailPartCompareNoCase(MailPart* part, sbyte* first, sbyte* last, int count)
	{
		// A count of zero or less gives -1, unlike EmailCompareNoCase, where _strnicmp returns 0
		// for a count of 0.
		if (count <= 0)
		{
			return -1;
		}
		return _strnicmp(first, last, (uint)count);
	}

	internal unsafe static int MailPartCompareNoCase(MailPart* part, sbyte* first, sbyte* last)
	{
		return _stricmp(first, last);
	}
}
