-- Sample data for trying the program: load after schema.sql with  mysql BlueADL < src/seed.sql
-- Loading it again puts the database back as it was.
DELETE FROM Settings;
INSERT INTO Settings (ClientID, SyncInterval, PinCode) VALUES (0, 15, '4321');

DELETE FROM AppVersions;
INSERT INTO AppVersions (AppName, Version) VALUES ('Passive Uploader', '1.2.2'), ('Passive Downloader', '1.0.0');

DELETE FROM BTVehicles;
INSERT INTO BTVehicles (VehicleID, BTSerialNumber, Name, OnWeb, UTCOffset, UsesDaylightSavings) VALUES
	(1, 'BT-1001', 'Truck 1', 1, -5, 1),
	(2, 'BT-1002', '', 0, -6, 0),
	(3, 'BT-1003', 'Van 3', 0, -8, 1);

DELETE FROM History;
INSERT INTO History (HistoryID, SerialNumber, EventType, StartDate, StartTime, StopDate, StopTime, Latitude, Longitude, MaximumSpeed, Distance, StopIdle, Heading, KeyOnStartFlag, InvalidIgnitionFlag, FixFailureFlag, SignalStrengthWarningFlag, EventValue) VALUES
	(1, 'BT-1001', 'T', CURDATE() - INTERVAL 1 DAY, '08:00:00', CURDATE() - INTERVAL 1 DAY, '08:40:00', 40.7128, -74.006, 62.5, 31.4, 2.5, 0, 0, 0, 1, 0, 0),
	(2, 'BT-1001', 'T', CURDATE() - INTERVAL 1 DAY, '08:41:00', NULL, NULL, 40.7128, -74.006, 0, 0, 3.25, 0, 1, 0, 0, 0, 0),
	(3, 'BT-1001', 'P', CURDATE() - INTERVAL 1 DAY, '09:00:00', NULL, NULL, 40.72, -74.01, 0, 0, 0, 0, 0, 0, 0, 0, 0),
	(4, 'BT-1001', 'R', CURDATE() - INTERVAL 1 DAY, '09:05:00', NULL, NULL, 40.73, -74.02, 44.5, 0, 0, 270, 0, 0, 0, 0, 0),
	(5, 'BT-1001', 'L', CURDATE() - INTERVAL 1 DAY, '09:10:00', NULL, NULL, 40.74, -74.03, 0, 0, 0, 0, 0, 0, 0, 0, 0),
	(6, 'BT-1001', 'F', CURDATE() - INTERVAL 1 DAY, '09:15:00', NULL, NULL, 40.75, -74.04, 0, 0, 0, 0, 0, 0, 0, 0, 0),
	(7, 'BT-1001', 'X', CURDATE() - INTERVAL 1 DAY, '09:20:00', NULL, NULL, 40.76, -74.05, 0, 0, 0, 0, 0, 0, 0, 0, 1),
	(8, 'BT-1001', 'A', CURDATE() - INTERVAL 1 DAY, '09:25:00', NULL, NULL, 40.77, -74.06, 0, 0, 0, 0, 0, 0, 0, 0, 1),
	(9, 'BT-1001', 'B', CURDATE() - INTERVAL 1 DAY, '09:26:00', NULL, NULL, 40.77, -74.06, 0, 0, 0, 0, 0, 0, 0, 0, 0),
	(10, 'BT-1001', 'C', CURDATE() - INTERVAL 1 DAY, '09:27:00', NULL, NULL, 40.77, -74.06, 0, 0, 0, 0, 0, 0, 0, 0, 1),
	(11, 'BT-1001', 'D', CURDATE() - INTERVAL 1 DAY, '09:28:00', NULL, NULL, 40.77, -74.06, 0, 0, 0, 0, 0, 0, 0, 0, 0),
	(12, 'BT-1001', 'E', CURDATE() - INTERVAL 1 DAY, '09:29:00', NULL, NULL, 40.77, -74.06, 0, 0, 0, 0, 0, 0, 0, 0, 1),
	(13, 'BT-1001', 'M', CURDATE() - INTERVAL 1 DAY, '09:30:00', NULL, NULL, 40.77, -74.06, 0, 0, 0, 0, 0, 0, 0, 0, 0),
	(14, 'BT-1002', 'T', CURDATE() - INTERVAL 1 DAY, '10:00:00', CURDATE() - INTERVAL 1 DAY, '10:25:00', 41.88, -87.63, 55, 18.2, 1, 0, 0, 1, 0, 1, 0);
