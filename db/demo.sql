-- Demo data (the same in netnet and netnet_om).
-- Clients: ODIN01 (ODIN user) and WEB01 (non-ODIN user), group GRP01, manager 127.0.0.1;
-- ODIN02 (ODIN user without IPO, no funds): the lists leave out IPO (7).
-- Product 2 (Derivatives) has an early withdrawal cut-off (00:00): withdrawing from it gives PG09.

insert into managers (nmanagerid, smanagerip, sdealerid, nstatus) values
    (1, '127.0.0.1', 'MGR01', 0);

insert into users (sclientid, sgroupid, spassword, bodinuser, bloginthroughodin, smanagerversion,
                   sdealercode, sgroupcode, nmanagerid, ssessionid) values
    ('ODIN01', 'GRP01', 'odin01', true,  false, '10.0', 'D001', 'G001', 1, 'SESSODIN01'),
    ('WEB01',  'GRP01', 'web01',  false, false, '10.0', 'D002', 'G001', 1, 'SESSWEB01'),
    ('ODIN02', 'GRP01', 'odin02', true,  false, '10.0', 'D003', 'G001', 1, 'SESSODIN02');

-- 2 (Mutual Fund) lets product 8 show, 3 (IPO) lets product 7 show
insert into user_products (sclientid, sgroupid, sproductid, sproductname) values
    ('ODIN01', 'GRP01', '1', 'NetNet'), ('ODIN01', 'GRP01', '2', 'Mutual Fund'), ('ODIN01', 'GRP01', '3', 'IPO'),
    ('WEB01',  'GRP01', '1', 'NetNet'), ('WEB01',  'GRP01', '2', 'Mutual Fund'), ('WEB01',  'GRP01', '3', 'IPO'),
    ('ODIN02', 'GRP01', '1', 'NetNet'), ('ODIN02', 'GRP01', '2', 'Mutual Fund');

insert into product_master (nproductid, sproductname, dtcutofftime, bodin, nsequenceid, sstatus) values
    (1, 'Equity',      '23:59', false, 1, 'A'),
    (2, 'Derivatives', '00:00', false, 2, 'A'),
    (7, 'IPO',         '23:59', false, 3, 'A'),
    (8, 'Mutual Fund', '23:59', false, 4, 'A');

insert into fund_alloc_config (susertype, nfromproductid, ballocation, bwithdrawal)
select t, p, true, true from unnest(array['odin_user', 'non_odinuser']) t, unnest(array[1, 2, 7, 8]) p;

insert into move_to_product_map (nfromproductid, ntoproductid, sstatus)
select f, t, 'A' from unnest(array[1, 2, 7, 8]) f, unnest(array[1, 2, 7, 8]) t where f <> t;

insert into periodicity_master (nperiodicity, speriodicityname, nmarketsegmentid) values
    (1, 'NSE Cash', 1),
    (2, 'BSE Cash', 3),
    (4, 'NSE F&O', 2);

insert into product_periodicity_map (nproductid, smanagerversion, npgperiodicityid) values
    (1, '10.0', 1), (1, '10.0', 2),
    (2, '10.0', 4),
    (7, '10.0', 1),
    (8, '10.0', 1);

-- paise: ODIN01 has 1,00,000 / 40,000 (50,000 - 10,000 used) / 25,000; WEB01 50,000 / 50,000 / 10,000
insert into client_limits (sclientid, sgroupid, nperiodicity, nlimit, nutilized) values
    ('ODIN01', 'GRP01', 1, 10000000, 0),
    ('ODIN01', 'GRP01', 2,  5000000, 1000000),
    ('ODIN01', 'GRP01', 4,  2500000, 0),
    ('WEB01',  'GRP01', 1,  5000000, 0),
    ('WEB01',  'GRP01', 2,  5000000, 0),
    ('WEB01',  'GRP01', 4,  1000000, 0);

-- paise: IPO (7) and Mutual Fund (8)
insert into product_balances (sclientid, sgroupid, nproductid, nbalance) values
    ('ODIN01', 'GRP01', 7, 2000000), ('ODIN01', 'GRP01', 8, 3000000),
    ('WEB01',  'GRP01', 7, 1000000), ('WEB01',  'GRP01', 8, 1500000);

insert into master_banks (smasterbankid, sbankname) values
    ('HDFC', 'HDFC Bank'),
    ('ICICI', 'ICICI Bank');

insert into pg_banks (sbankid, sproductid, smasterbankid)
select b, p, b from unnest(array['HDFC', 'ICICI']) b, unnest(array['1', '2', '7', '8']) p;

insert into product_bank_map (sproductid, smasterbankid)
select p, b from unnest(array['HDFC', 'ICICI']) b, unnest(array['1', '2', '7', '8']) p;

insert into user_bank_accounts (sclientid, sgroupid, smasterbankid, saccountno, scustomerid,
                                nproductcode, bwithdrawallowed, bdefault) values
    ('ODIN01', 'GRP01', 'HDFC',  '50100012345678', 'CUST001', 0, true, true),
    ('ODIN01', 'GRP01', 'ICICI', '001201500123',   'CUST002', 1, true, false),
    ('WEB01',  'GRP01', 'HDFC',  '50100087654321', 'CUST101', 0, true, true),
    ('WEB01',  'GRP01', 'ICICI', '001201500987',   'CUST102', 8, true, false);

insert into message_codes (smsgcode, smsgvalue) values
    ('OTP1', 'Please enter the One Time Password (OTP) sent to your registered mobile number'),
    ('PG09', 'Fund withdrawal from this product is not allowed after the cut-off time {0}'),
    ('PG10', 'Insufficient balance in the selected product'),
    ('PG11', 'Amount cannot be more than the available balance of the Move From product'),
    ('PG12', 'Withdrawal amount cannot be more than the available balance'),
    ('PG13', 'Amount cannot be more than the available balance of the Move From periodicity');

insert into disclaimers (sname, sdisclaimer) values
    ('FundAllocation', 'Funds allocated to a product are available for that product only. Allocation requests are processed by the exchange manager and may take a few moments to show in the Funds View.'),
    ('FundWithdrawal', 'Withdrawal requests made after the product''s cut-off time are processed on the next working day. Funds are credited to the selected bank account only.');
