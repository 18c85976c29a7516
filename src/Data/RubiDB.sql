BEGIN;
CREATE TABLE tblAccount (xID INTEGER PRIMARY KEY AUTOINCREMENT, xServerID INTEGER, xEmail NVARCHAR, xPassword NVARCHAR, xGender BIT NOT NULL DEFAULT 0, xName NVARCHAR, xStateID INTEGER, xCity NVARCHAR, xRate REAL NOT NULL DEFAULT 0, xVIP BIT NOT NULL DEFAULT 0, xAllowUpgrade BIT NOT NULL DEFAULT 0, xAllowReview BIT NOT NULL DEFAULT 0, xAllowRate BIT NOT NULL DEFAULT 0);
CREATE TABLE tblAd (xID INTEGER PRIMARY KEY AUTOINCREMENT, xServerID INTEGER, xLastEditDate DATETIME, xExpireDate DATETIME, xForAllAccess BIT NOT NULL DEFAULT 0, xDuration INTEGER, xViewToUserCount INTEGER, xSuper BIT NOT NULL DEFAULT 0, xVisitCount INTEGER NOT NULL DEFAULT 0, xLibURL NVARCHAR, xLink NVARCHAR, xDownloaded BIT NOT NULL DEFAULT 0, xLibFile BLOB, xLibFileSize INTEGER NOT NULL DEFAULT 0);
CREATE TABLE tblCalendarEvent (xID INTEGER PRIMARY KEY AUTOINCREMENT, xIsHoliday BIT NOT NULL DEFAULT 0, xYear INTEGER, xMonth INTEGER, xDay INTEGER, xHour INTEGER, xMinute INTEGER, xContent NVARCHAR);
CREATE TABLE tblConfig (xID INTEGER PRIMARY KEY AUTOINCREMENT, xKey NVARCHAR, xValue NVARCHAR);
CREATE TABLE tblExp (xID INTEGER PRIMARY KEY AUTOINCREMENT, xServerID INTEGER, xCreateDate DATETIME, xLastEditDate DATETIME, xLastVisitDate DATETIME, xExpTypeID INTEGER, xFrom INTEGER, xFromAccountName NVARCHAR, xEN NVARCHAR, xFA NVARCHAR, xRate REAL NOT NULL DEFAULT 0, xUserRated BIT NOT NULL DEFAULT 0, xUserRateSubmited BIT NOT NULL DEFAULT 0, xNewGet BIT NOT NULL DEFAULT 0, xActive BIT NOT NULL DEFAULT 0);
CREATE TABLE tblExpFont (xID INTEGER PRIMARY KEY AUTOINCREMENT, xName NVARCHAR, xEN BIT NOT NULL DEFAULT 0);
CREATE TABLE tblExpType (xID INTEGER PRIMARY KEY AUTOINCREMENT, xServerID INTEGER, xLastEditDate DATETIME, xName NVARCHAR);
CREATE TABLE tblInbox (xID INTEGER PRIMARY KEY AUTOINCREMENT, xCreateDate DATETIME, xFrom INTEGER, xFromAccountName NVARCHAR, xSubject NVARCHAR, xBody NVARCHAR, xUnread BIT);
CREATE TABLE tblMyExp (xID INTEGER PRIMARY KEY AUTOINCREMENT, xUnadvisedImport BIT NOT NULL DEFAULT 0, xCreateDate DATETIME, xLastVisitDate DATETIME, xReviewForServerID INTEGER, xExpTypeID INTEGER, xUserExpTypeName NVARCHAR, xEN NVARCHAR, xFA NVARCHAR, xRate REAL NOT NULL DEFAULT 0, xUserRated BIT NOT NULL DEFAULT 0, xDeleted BIT NOT NULL DEFAULT 0, xSubmited BIT NOT NULL DEFAULT 0);
CREATE TABLE tblOutbox (xID INTEGER PRIMARY KEY AUTOINCREMENT, xUserCreateDate DATETIME, xSubmitDate DATETIME, xType SMALLINT, xTo INTEGER, xSubject NVARCHAR, xBody NVARCHAR);
CREATE TABLE tblState (xID INTEGER PRIMARY KEY AUTOINCREMENT, xName NVARCHAR);
INSERT INTO tblState (xID, xName) VALUES
(1, 'آذربایجان شرقی'),
(2, 'آذربایجان غربی'),
(3, 'اردبیل'),
(4, 'اصفهان'),
(5, 'البرز'),
(6, 'ایلام'),
(7, 'بوشهر'),
(8, 'تهران'),
(9, 'چهارمحال و بختیاری'),
(10, 'خراسان جنوبی'),
(11, 'خراسان رضوی'),
(12, 'خراسان شمالی'),
(13, 'خوزستان'),
(14, 'زنجان'),
(15, 'سمنان'),
(16, 'سیستان و بلوچستان'),
(17, 'فارس'),
(18, 'قزوین'),
(19, 'قم'),
(20, 'کردستان'),
(21, 'کرمان'),
(22, 'کرمانشاه'),
(23, 'کهگیلویه و بویراحمد'),
(24, 'گلستان'),
(25, 'گیلان'),
(26, 'لرستان'),
(27, 'مازندران'),
(28, 'مرکزی'),
(29, 'هرمزگان'),
(30, 'همدان'),
(31, 'یزد');
INSERT INTO tblExpType (xID, xServerID, xLastEditDate, xName) VALUES
(1, 1, '2013-01-01 00:00:00', 'لغت'),
(2, 2, '2013-01-01 00:00:00', 'اصطلاح'),
(3, 3, '2013-01-01 00:00:00', 'عبارت'),
(4, 4, '2013-01-01 00:00:00', 'ضرب‌المثل');
INSERT INTO tblExp (xID, xServerID, xCreateDate, xLastEditDate, xExpTypeID, xEN, xFA, xUserRateSubmited, xActive) VALUES
(1, 1, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 3, 'Hello, how are you?', 'سلام، حالت چطور است؟', 1, 1),
(2, 2, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 2, 'Break the ice', 'سر صحبت را باز کردن', 1, 1),
(3, 3, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 2, 'Piece of cake', 'خیلی آسان', 1, 1),
(4, 4, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 2, 'Once in a blue moon', 'به ندرت', 1, 1),
(5, 5, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 4, 'Better late than never', 'دیر رسیدن بهتر از هرگز نرسیدن است', 1, 1),
(6, 6, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 4, 'Practice makes perfect', 'کار نیکو کردن از پر کردن است', 1, 1),
(7, 7, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 1, 'Knowledge', 'دانش', 1, 1),
(8, 8, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 1, 'Patience', 'صبر، شکیبایی', 1, 1),
(9, 9, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 1, 'Opportunity', 'فرصت', 1, 1),
(10, 10, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 3, 'Could you help me, please?', 'لطفاً می‌توانید به من کمک کنید؟', 1, 1),
(11, 11, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 3, 'What do you mean?', 'منظورت چیست؟', 1, 1),
(12, 12, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 2, 'Take it easy', 'سخت نگیر', 1, 1),
(13, 13, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 4, 'Actions speak louder than words', 'به عمل کار برآید، به سخندانی نیست', 1, 1),
(14, 14, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 4, 'Where there''s a will, there''s a way', 'خواستن توانستن است', 1, 1),
(15, 15, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 1, 'Improve', 'بهبود بخشیدن', 1, 1),
(16, 16, '2013-01-01 00:00:00', '2013-01-01 00:00:00', 1, 'Appreciate', 'قدردانی کردن', 1, 1);
INSERT INTO tblCalendarEvent (xIsHoliday, xYear, xMonth, xDay, xContent) VALUES
(1, 1405, 1, 1, 'عید نوروز'),
(1, 1405, 1, 2, 'عید نوروز'),
(1, 1405, 1, 3, 'عید نوروز'),
(1, 1405, 1, 4, 'عید نوروز'),
(1, 1405, 1, 12, 'روز جمهوری اسلامی'),
(1, 1405, 1, 13, 'روز طبیعت'),
(1, 1405, 3, 14, 'رحلت امام خمینی'),
(1, 1405, 3, 15, 'قیام ۱۵ خرداد'),
(1, 1405, 11, 22, 'پیروزی انقلاب اسلامی'),
(1, 1405, 12, 29, 'روز ملی شدن صنعت نفت ایران'),
(1, 1406, 1, 1, 'عید نوروز'),
(1, 1406, 1, 2, 'عید نوروز'),
(1, 1406, 1, 3, 'عید نوروز'),
(1, 1406, 1, 4, 'عید نوروز'),
(1, 1406, 1, 12, 'روز جمهوری اسلامی'),
(1, 1406, 1, 13, 'روز طبیعت'),
(1, 1406, 3, 14, 'رحلت امام خمینی'),
(1, 1406, 3, 15, 'قیام ۱۵ خرداد'),
(1, 1406, 11, 22, 'پیروزی انقلاب اسلامی'),
(1, 1406, 12, 29, 'روز ملی شدن صنعت نفت ایران');
COMMIT;
