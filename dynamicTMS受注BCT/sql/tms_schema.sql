-- dynamicTMS受注BCT: TMS データベースのスキーマ（MariaDB / MySQL、utf8mb4）
-- 伝票番号の採番（TMS伝票番号Ctrl）とBカート受注（BCart受注情報Ctrl.受注データ保存）が使う表
CREATE TABLE IF NOT EXISTS CTL_番号 (チャネル VARCHAR(32) NOT NULL PRIMARY KEY, 番号 BIGINT NOT NULL, 年月日 VARCHAR(8) NOT NULL) DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS BCT_受注 (
  id INT NOT NULL PRIMARY KEY, code VARCHAR(64), customer_id INT, customer_ext_id VARCHAR(255), customer_parent_id INT NULL, customer_salesman_id INT NULL,
  customer_comp_name VARCHAR(255), customer_department VARCHAR(255), customer_name VARCHAR(255), customer_tel VARCHAR(32), customer_mobile_phone VARCHAR(32),
  customer_email VARCHAR(255), customer_price_group_id VARCHAR(64), customer_zip VARCHAR(16), customer_pref VARCHAR(16), customer_address1 VARCHAR(255),
  customer_address2 VARCHAR(255), customer_address3 VARCHAR(255), customer_custom1 TEXT, customer_custom2 TEXT, customer_custom3 TEXT,
  payment VARCHAR(255), payment_option VARCHAR(255), payment_at VARCHAR(32), total_price DECIMAL(15,2), tax DECIMAL(15,2), tax_rate DECIMAL(7,3),
  COD_cost DECIMAL(15,2), shipping_cost DECIMAL(15,2), final_price DECIMAL(15,2), use_point DECIMAL(15,2), get_point DECIMAL(15,2),
  customer_message TEXT, admin_message TEXT, memo TEXT, enquete1 TEXT, enquete2 TEXT, enquete3 TEXT, enquete4 TEXT, enquete5 TEXT,
  ordered_at VARCHAR(32), affiliate_id VARCHAR(64), estimate_id VARCHAR(64), status VARCHAR(64) NULL,
  受付番号 BIGINT NULL, 東商マート伝票番号 VARCHAR(64) NULL) DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS BCT_受注明細 (
  id INT NOT NULL PRIMARY KEY, order_id INT NOT NULL, logistics_id INT, product_id VARCHAR(64), main_no VARCHAR(255), product_no VARCHAR(255),
  jan_code VARCHAR(64), location_no VARCHAR(255), product_name VARCHAR(255), product_set_id INT, set_name VARCHAR(255), unit_price DECIMAL(15,2),
  set_quantity INT, set_unit VARCHAR(64), order_pro_count INT, tax_pro VARCHAR(64), shipping_size VARCHAR(64), pro_custom1 TEXT, pro_custom2 TEXT,
  pro_custom3 TEXT, set_custom1 TEXT, set_custom2 TEXT, set_custom3 TEXT, tax_rate DECIMAL(7,3), tax_type_id INT, tax_incl INT, item_type VARCHAR(32),
  KEY (order_id)) DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS BCT_出荷 (
  id INT NOT NULL PRIMARY KEY, order_id INT NOT NULL, shipment_code VARCHAR(64), delivery_code VARCHAR(64), destination_code VARCHAR(64),
  shipping_group_id VARCHAR(64), comp_name VARCHAR(255), department VARCHAR(255), name VARCHAR(255), zip VARCHAR(16), pref VARCHAR(16),
  address1 VARCHAR(255), address2 VARCHAR(255), address3 VARCHAR(255), tel VARCHAR(32), due_date VARCHAR(32), due_time VARCHAR(32), memo TEXT,
  shipment_date VARCHAR(32), status VARCHAR(32), KEY (order_id)) DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS BCT_税別合計 (order_id INT NOT NULL, tax_rate DECIMAL(7,3) NOT NULL, total INT, tax INT, total_incl_tax INT,
  PRIMARY KEY (order_id, tax_rate)) DEFAULT CHARSET=utf8mb4;
