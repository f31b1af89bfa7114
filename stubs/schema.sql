-- Stands in for the vendor's web server database: the customer, address and
-- scanner tables that stubs/server.py serves, with a small seed.
CREATE DATABASE IF NOT EXISTS s2m CHARACTER SET utf8mb4;
USE s2m;

CREATE TABLE IF NOT EXISTS CubeCart_customer (
  email VARCHAR(255), title VARCHAR(32), first_name VARCHAR(255), last_name VARCHAR(255),
  customer_id VARCHAR(32), current_version VARCHAR(32), new_version VARCHAR(32),
  SC_Web VARCHAR(16), OC_Web VARCHAR(16), PC_Web VARCHAR(16), GC_Web VARCHAR(16), FC_Web VARCHAR(16),
  SM_Web VARCHAR(16), check_updates VARCHAR(16), order_count VARCHAR(16),
  trial_oc VARCHAR(16), trial_gc VARCHAR(16), trial_fc VARCHAR(16), trial_sc VARCHAR(16),
  trial_sm VARCHAR(16), runt_sm VARCHAR(16), last_sm_ord VARCHAR(32), ads VARCHAR(255), sm_can_ads VARCHAR(255),
  FTP_SVR VARCHAR(255), FTP_FLD VARCHAR(255), FTP_USN VARCHAR(255), FTP_PAS VARCHAR(255),
  GD_USN VARCHAR(255), GD_PAS VARCHAR(255), models VARCHAR(1024)
);

CREATE TABLE IF NOT EXISTS CubeCart_addressbook (
  customer_id VARCHAR(32), title VARCHAR(32), first_name VARCHAR(255), last_name VARCHAR(255),
  line1 VARCHAR(255), line2 VARCHAR(255), town VARCHAR(255), state VARCHAR(255),
  postcode VARCHAR(32), country VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS sMaintenance (
  customer_id VARCHAR(32), scanner_id VARCHAR(64), scanner_loc VARCHAR(255), model_name VARCHAR(255),
  driver_ver VARCHAR(64), firmware_ver VARCHAR(64), last_sync_date VARCHAR(64),
  total_scan_count VARCHAR(32), led_count VARCHAR(32),
  P01_count VARCHAR(32), P02_count VARCHAR(32), P03_count VARCHAR(32),
  R01_count VARCHAR(32), R02_count VARCHAR(32), R03_count VARCHAR(32),
  hardware_error VARCHAR(64), hardware_error_desc VARCHAR(1024), last_driver_code VARCHAR(64),
  last_driver_error_desc VARCHAR(1024), last_driver_code_date VARCHAR(64),
  last_scanner_check_date VARCHAR(64), scanner_connected VARCHAR(16), double_feed_count VARCHAR(32)
);

INSERT INTO CubeCart_customer VALUES
 ('user@customer.example', 'Mr', 'John', 'Smith', '1001', '2.1.0', '2.1.0',
  '120', '80', '40', '25', '15', '10', 'true', '0', '50', '50', '50', '50', '500', '720', '2024-01-15',
  '0', 'http://www.vendor.example/store/images/affiliates/ad_redirect_90.html',
  'ftp.customer.example', '/scans', 'scanuser', 'ftp-pass-1', 'user@customer.example', 'doc-pass-1',
  'SC-410,SC-530,SC-870'),
 ('noscanners@customer.example', 'Ms', 'Jane', 'Doe', '1002', '2.0.3', '2.1.0',
  '0', '0', '0', '0', '0', '0', 'true', '1', '50', '50', '50', '50', '500', '720', '2023-11-02',
  '1', 'http://www.vendor.example/store/images/affiliates/ad_redirect_90.html',
  'ftp.office.example', '/inbox', 'office', 'ftp-pass-2', 'noscanners@customer.example', 'doc-pass-2',
  'SC-410');

INSERT INTO CubeCart_addressbook VALUES
 ('1001', 'Mr', 'John', 'Smith', '12 High Street', 'Unit 4', 'Springfield', 'Lincolnshire', 'LN1 2AB', 'United Kingdom'),
 ('1002', 'Ms', 'Jane', 'Doe', '7 Mill Lane', '', 'Riverton', 'Kent', 'CT2 9XY', 'United Kingdom');

INSERT INTO sMaintenance VALUES
 ('1001', 'SN0041007', 'Front Office', 'SC-410', '3.2.1', '1.08', '2024-05-14 09:30:00',
  '184523', '361200', '12', '4', '2', '1', '0', '1', '0', 'No Errors', '0', 'No Errors',
  '2024-05-14 09:30:00', '2024-05-14 09:30:00', 'True', '37'),
 ('1001', 'SN0087012', 'Accounts, 2nd floor', 'SC-870', '3.2.1', '2.03', '2024-05-14 10:05:00',
  '902311', '1250400', '48', '17', '9', '2', '1', '3', 'U12', 'Paper jam at the pick roller (U12): open the top cover and clear the paper',
  '1006', 'Device busy during scan', '2024-05-13 16:42:10', '2024-05-14 10:05:00', 'True', '212');
